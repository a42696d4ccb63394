// Stand-in for the phone: starts MainActivity as Android would, then takes the typed commands
// tap TEXT, move X Y Z, wait MS and show, one a line (README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;

static class Program
{
    static void Main(string[] args)
    {
        Deserializer.StoreFile = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "galnonix.properties");
        MainLoop.Run(() => new Galnonix.Droid.MainActivity().PerformCreate(null));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "tap":
                    MainLoop.Run(() => Tap(arg));
                    break;
                case "move":
                    float[] g = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    // A reading reaches ReadingChanged only when a move command is typed, not at a
                    // steady sensor rate.
                    MainLoop.Run(() => Accelerometer.OnChanged(new AccelerometerData(g[0], g[1], g[2])));
                    break;
                case "wait":
                    Thread.Sleep(int.Parse(arg));
                    break;
                case "show":
                    MainLoop.Run(Show);
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine($"unknown command: {line}");
                    break;
            }
        }
    }

    // The page's elements in page order, leaving out what is hidden.
    static List<VisualElement> Visible()
    {
        var list = new List<VisualElement>();
        void Walk(Element e)
        {
            if (e is VisualElement v)
            {
                if (!v.IsVisible)
                    return;
                list.Add(v);
            }
            foreach (Element child in ((IElementController)e).LogicalChildren)
                Walk(child);
        }
        Walk(Xamarin.Forms.Application.Current.MainPage);
        return list;
    }

    static string FileOf(ImageSource source) => (source as FileImageSource)?.File;

    static void Show()
    {
        foreach (VisualElement v in Visible())
            switch (v)
            {
                case Label l:
                    Console.WriteLine($"label: {l.Text} ({l.TextColor.ToHex()})");
                    break;
                case Button b:
                    Console.WriteLine($"button: {b.Text ?? FileOf(b.ImageSource)}");
                    break;
                case Image i:
                    Console.WriteLine($"image: {FileOf(i.Source)}");
                    break;
            }
    }

    static void Tap(string text)
    {
        // Only the first visible Button or Image whose text or image file matches is tapped, where
        // a real touch lands by position.
        VisualElement v = Visible().FirstOrDefault(e => e is Button b && (b.Text == text || FileOf(b.ImageSource) == text) || e is Image i && FileOf(i.Source) == text);
        if (v is Button button)
            button.SendClicked();
        else if (v is Image image)
            foreach (TapGestureRecognizer t in image.GestureRecognizers.OfType<TapGestureRecognizer>())
                t.SendTapped(image);
        else
            Console.WriteLine($"no such visible control: {text}");
    }
}
