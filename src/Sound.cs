/*
 * Plays the named resource clip once, at the origin, at the given volume.
 */
using UnityEngine;

public static class Sound
{
	public static void Play(string name, float volume)
	{
		AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(name), new Vector3(0, 0, 0), volume);
	}
}
