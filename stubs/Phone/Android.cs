// Stand-in for the Android calls that Galnonix.Droid makes: a 1080x1920 screen at density 3 and
// a SoundPool that prints each call instead of playing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Android renumbers the libraries' resource ids here; this app has no library resources.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3 };

        // The resource table: the app's Resource ids by name.
        public string GetResourceEntryName(int resid)
        {
            return typeof(Galnonix.Droid.Resource).GetNestedTypes().SelectMany(t => t.GetFields())
                .First(f => (int)f.GetRawConstantValue() == resid).Name;
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Application : Android.Content.Context
    {
        public static Android.Content.Context Context { get; } = new Application();
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        // Android's start of an activity.
        internal void PerformCreate(Android.OS.Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }
}

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    public class SoundPool
    {
        readonly Dictionary<int, string> samples = new Dictionary<int, string>();
        int lastStream;

        public SoundPool(int maxStreams, Stream streamType, int srcQuality)
        {
        }

        // Returns the sample id; loading is at once here.
        public int Load(Android.Content.Context context, int resId, int priority)
        {
            samples.Add(samples.Count + 1, context.Resources.GetResourceEntryName(resId));
            return samples.Count;
        }

        // Returns the stream id, or 0 for a sample that is not loaded.
        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            if (!samples.TryGetValue(soundID, out string name))
                return 0;
            int stream = Interlocked.Increment(ref lastStream);
            Console.WriteLine($"sound: play {name} rate {rate.ToString("0.00", CultureInfo.InvariantCulture)} loop {loop} -> stream {stream}");
            return stream;
        }

        public void Pause(int streamID)
        {
            Console.WriteLine($"sound: pause stream {streamID}");
        }

        public void Stop(int streamID)
        {
            Console.WriteLine($"sound: stop stream {streamID}");
        }

        public void AutoPause()
        {
            Console.WriteLine("sound: autopause");
        }

        public void AutoResume()
        {
            Console.WriteLine("sound: autoresume");
        }
    }
}
