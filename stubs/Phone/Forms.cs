// Stand-in for the Forms Android platform: Forms.Init and FormsAppCompatActivity, on the phone
// stand-in's main loop, with Application.Properties kept in the store file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Both arguments are ignored here, and no activity context is kept as the real Forms.Init
        /// keeps it; only platform services and the two dependencies are registered.
        /// </summary>
        public static void Init(Android.Content.Context activity, Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
        }
    }

    // The phone's UI thread: runs what is posted to it, one at a time.
    public static class MainLoop
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly Thread thread = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); }) { IsBackground = true };

        static MainLoop()
        {
            thread.Start();
        }

        public static bool IsMainThread => Thread.CurrentThread == thread;

        public static void Post(Action action)
        {
            queue.Add(action);
        }

        // Runs action on the main loop and waits for it.
        public static void Run(Action action)
        {
            using var done = new ManualResetEventSlim();
            Post(() => { action(); done.Set(); });
            done.Wait();
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !MainLoop.IsMainThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => MainLoop.Post(action);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        // Device.StartTimer: callback runs on the main loop every interval while it returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Delay(interval).ContinueWith(t => MainLoop.Post(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }));
        }

        /// <summary>
        /// These throw NotSupportedException here, where the platform hashes, fetches streams,
        /// opens URIs and quits the app.
        /// </summary>
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    // Drives animations: a signal every 16 ms on the main loop while enabled.
    class PhoneTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer()
        {
            timer = new Timer(s => MainLoop.Post(() => SendSignals()), null, 0, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // Application.Properties in the store file, a line each: key, type, value.
    class Deserializer : IDeserializer
    {
        /// <summary>
        /// Properties go to this file as tab-separated text, not to the platform's isolated-storage
        /// file.
        /// </summary>
        public static string StoreFile;

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(StoreFile))
                foreach (string[] p in File.ReadAllLines(StoreFile).Select(l => l.Split('\t')))
                    properties.Add(p[0], Convert.ChangeType(p[2], Type.GetType(p[1]), CultureInfo.InvariantCulture));
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllLines(StoreFile, properties.Select(p => $"{p.Key}\t{p.Value.GetType()}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
            return Task.CompletedTask;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>
        /// Only sets Application.Current; the real LoadApplication also builds native views for the
        /// MainPage.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
        }
    }
}
