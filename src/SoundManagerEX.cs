/*
 * Plays a named sound effect, skipping it when SoundManager.Load finds no clip.
 */
using UnityEngine;

public static class SoundManagerEX
{
	public static void TryPlaySFX(string sfxName)
	{
		AudioClip aud = SoundManager.Load(sfxName);
		if(aud!=null)
		SoundManager.PlaySFX(aud);
	}
}
