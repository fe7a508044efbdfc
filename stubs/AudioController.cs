// Stand-in for the AudioController sound toolkit: there is no sound device here, so playing a
// sound by name writes one line through Debug.Log.
using UnityEngine;

public static class AudioController
{
	public static void Play(string audioID)
	{
		Debug.Log("[sound] " + audioID);
	}
}
