/*
 * Plays music and effects through two AudioSources. Music loops and can be paused and resumed,
 * clicks and the siren play as one-shots on the effects source, and a fail or complete clip
 * replaces the effects clip and plays once. Awake stores the latest awakened instance in _instance
 * and keeps its object across scene loads.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music and effects; kept across scenes.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
	public static SoundManager_Script _instance;

	public AudioSource musicSource, effectsSource;
	public AudioClip gpSound, levelFail, levelComplete, buttonClick, siren;

	void Awake ()
	{
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void playMusic_Sound (AudioClip clip)
	{
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void buttonClickSound ()
	{
		effectsSource.PlayOneShot (buttonClick);
	}

	public void gp_Sound_Stop ()
	{
		musicSource.Pause ();
	}

	public void gp_Sound_Resume ()
	{
		musicSource.UnPause ();
	}

	public void levelFail_Or_CompleteSound (AudioClip clip)
	{
		effectsSource.clip = clip;
		effectsSource.loop = false;
		effectsSource.Play ();
	}

	public void Stop_levelFail_Or_CompleteSound ()
	{
		effectsSource.Stop ();
	}

	public void PlaySirenSound ()
	{
		effectsSource.PlayOneShot (siren);
	}
}
