/*
 * Plays short game sounds on Android through one static SoundPool, registered with the
 * Xamarin.Forms DependencyService by the assembly attribute. The constructor creates the pool and
 * loads eight raw sound resources, keeping the sample IDs that SoundPool returns in fields exposed
 * through the explicit interface properties. Callers pass those sample IDs to Play, which returns
 * a stream ID; Pause and Stop take that stream ID instead. Because the pool is static, each new
 * instance replaces the pool that all instances share.
 */
using Android.Media;
using Galnonix.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(AudioPlayer_Android))]
namespace Galnonix.Droid
{
    public class AudioPlayer_Android : IAudioPlayer
    {
        private static SoundPool sp;

        /// <summary>
        /// Each interface property holds a sample ID set by InitSoundVars; a caller may overwrite
        /// it.
        /// </summary>
        int IAudioPlayer.bounce
        {
            get => bounce;
            set => bounce = value;
        }
        private int bounce;

        int IAudioPlayer.bounce2stop
        {
            get => bounce2stop;
            set => bounce2stop = value;
        }
        private int bounce2stop;

        int IAudioPlayer.spark
        {
            get => spark;
            set => spark = value;
        }
        private int spark;

        int IAudioPlayer.mosquito
        {
            get => mosquito;
            set => mosquito = value;
        }
        private int mosquito;

        int IAudioPlayer.fly
        {
            get => fly;
            set => fly = value;
        }
        private int fly;

        int IAudioPlayer.wasp
        {
            get => wasp;
            set => wasp = value;
        }
        private int wasp;

        int IAudioPlayer.tick
        {
            get => tick;
            set => tick = value;
        }
        private int tick;

        int IAudioPlayer.win
        {
            get => win;
            set => win = value;
        }
        private int win;

        public AudioPlayer_Android()
        {
            InitSoundVars();
        }

        public void AutoPause()
        {
            sp.AutoPause();
        }

        public void AutoResume()
        {
            sp.AutoResume();
        }

        /// <summary>
        /// Returns the stream ID, or 0 if SoundPool could not play; Loop -1 repeats forever and 0
        /// plays once.
        /// </summary>
        public int Play(int soundId, float leftVolume, float rightVolume, int priority, int Loop, float Rate)
        {
            return sp.Play(soundId, leftVolume, rightVolume, priority, Loop, Rate);
        }

        public void Pause(int streamID)
        {
            sp.Pause(streamID);
        }

        public void Stop(int streamID)
        {
            sp.Stop(Resource.Raw.mosquito); //I don't why but without this it doesn't stop...

            sp.Stop(streamID);
        }

        private void InitSoundVars()
        {
            // At most 10 streams play at once on the music stream.
            sp = new SoundPool(10, Stream.Music, 0);

            // Load is asynchronous, so a sample played before it finishes loading may stay silent.
            bounce = sp.Load(Android.App.Application.Context, Resource.Raw.bounce, 1);

            bounce2stop = sp.Load(Android.App.Application.Context, Resource.Raw.bounce2stop, 1);

            spark = sp.Load(Android.App.Application.Context, Resource.Raw.spark, 1);

            mosquito = sp.Load(Android.App.Application.Context, Resource.Raw.mosquito, 1);
            fly = sp.Load(Android.App.Application.Context, Resource.Raw.fly, 1);
            wasp = sp.Load(Android.App.Application.Context, Resource.Raw.wasp, 1);
            tick = sp.Load(Android.App.Application.Context, Resource.Raw.tick, 1);
            win = sp.Load(Android.App.Application.Context, Resource.Raw.win, 1);
        }
    }
}
