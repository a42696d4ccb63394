/*
 * Declares the game's level sequence and the audio interface, whose settable properties hold sound
 * ids for passing to Play.
 */
namespace Galnonix
{
	/// <summary>
	/// Members take values in declared order, starting at zero with Intro.
	/// </summary>
	enum GameLevels
	{
		Intro,
		Mosquito,
		MosquitoWan,
		Fly,
		FlyWan,
		Wasp,
		WaspWan
	}
	public interface IAudioPlayer
	{
		/// <summary>
		/// Rate defaults to 1.0f when omitted.
		/// </summary>
		int Play(int soundId,float leftVolume, float rightVolume, int priority, int Loop, float Rate = 1.0f);
		void AutoPause();
		void AutoResume();
		void Pause(int streamID);
		void Stop(int streamID);
		
		int bounce { get; set; }
		int bounce2stop { get; set; }
		int spark { get; set; }
		int mosquito { get; set; }
		int fly { get; set; }
		int wasp { get; set; }
		int tick { get; set; }
		int win { get; set; }
	}
}
