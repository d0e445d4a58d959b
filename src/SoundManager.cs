using UnityEngine;

/// <summary>
/// The Player's sounds. Its AudioSource plays the looped engine clip; the others play once.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioClip normalSound, nitroSound, yeahSound, hulkSound, crashSound;

	public void ChangeToNormalSound()
	{
		audio.clip = normalSound;
		audio.Play();
	}

	public void ChangeToNitroSound()
	{
		audio.clip = nitroSound;
		audio.Play();
	}

	public void PlayYeahSound()
	{
		audio.PlayOneShot(yeahSound);
	}

	public void PlayHulkSound()
	{
		audio.PlayOneShot(hulkSound);
	}

	public void PlayCrashSound()
	{
		// The engine stops with the crash.
		audio.Stop();
		audio.PlayOneShot(crashSound);
	}
}
