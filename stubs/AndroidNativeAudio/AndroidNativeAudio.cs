// Stands in for the Android Native Audio asset (a SoundPool bridge): sounds are silent, but pool,
// file ids and stream ids behave as the plugin's do.
using System.Collections.Generic;

public static class AndroidNativeAudio
{
	static int s_iMaxStreams;
	static int s_iLastFileID;
	static int s_iLastStreamID;
	static readonly HashSet<int> s_setLoaded = new HashSet<int>();

	/// <summary>
	/// Makes the pool that plays at most maxStreams sounds at once; loaded files are released.
	/// </summary>
	public static void makePool(int maxStreams = 16)
	{
		s_iMaxStreams = maxStreams;
		s_setLoaded.Clear();
	}

	/// <summary>
	/// Returns a new file id for the sound, or -1 without a pool.
	/// </summary>
	public static int load(string audioFile, bool usePersistentDataPath = false)
	{
		if (s_iMaxStreams <= 0)
		{
			return -1;
		}
		s_setLoaded.Add(++s_iLastFileID);
		return s_iLastFileID;
	}

	/// <summary>
	/// Returns a new stream id, or -1 when the file id was not loaded.
	/// </summary>
	public static int play(int fileID, float leftVolume = 1f)
	{
		return s_setLoaded.Contains(fileID) ? ++s_iLastStreamID : -1;
	}
}
