/*
 * Holds one lazily built audio object for the whole game. The first read of Instance creates a
 * GameObject that is kept across scene loads and carries a looping music source, a one-shot
 * effects source and an audio listener. Effect clips are loaded from Resources by name and cached.
 * Named extra channels are added as further AudioSources the first time they are asked for.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager {
	private Dictionary<string,AudioClip> LoadedClips;
	/// <summary>
	/// Reads the current instance without creating one, so it is null until Instance has been read
	/// once.
	/// </summary>
	public static AudioManager UnsafeInstance { get; private set;}
	public GameObject AudioGameObject { get; private set;}
	public AudioSource TheMusicSource { get; private set; }
	public AudioSource TheSFXSource { get; private set; }
	public Dictionary<string,AudioSource> AdditionalSFXChannels { get; private set; }
	public static AudioManager Instance
	{
		get
		{
			if (UnsafeInstance == null)
			{
				CreateDefault ();
			}
			return UnsafeInstance;
		}

		private set 
		{ 
			UnsafeInstance = value; 
		}
	}

	private AudioManager()
	{
	}

	private static void CreateDefault()
	{
		Instance = new AudioManager ();

		Instance.AudioGameObject = new GameObject("AudioManager");
		UnityEngine.Object.DontDestroyOnLoad (Instance.AudioGameObject);

		Instance.LoadedClips = new Dictionary<string, AudioClip> ();

		Instance.TheMusicSource = Instance.AudioGameObject.AddComponent<AudioSource> ();
		Instance.TheMusicSource.loop = true;

		Instance.TheSFXSource = Instance.AudioGameObject.AddComponent<AudioSource> ();

		Instance.AdditionalSFXChannels = new Dictionary<string, AudioSource> ();

		Instance.AudioGameObject.AddComponent<AudioListener> ();
	}

	private void AddSFXChannel(string name)
	{
		if (AdditionalSFXChannels.ContainsKey (name))
			return;

		AudioSource newSource = AudioGameObject.AddComponent<AudioSource> ();
		AdditionalSFXChannels [name] = newSource;
	}

	public AudioClip LoadSFX(string name)
	{
		// Only successful loads are cached: a missing resource logs a warning, returns null and is
		// looked up again on the next call.
		if (!LoadedClips.ContainsKey (name)) 
		{
			AudioClip clip = Resources.Load (name) as AudioClip;

			if (clip == null)
			{
				Debug.LogWarning ("Invalid SFX Audio Clip. " + name);
				return null;
			}

			LoadedClips [name] = clip;

			return clip;
		}

		return LoadedClips [name];
	}

	public void PlaySFX(string name)
	{
		AudioClip clip = LoadSFX (name);

		if (clip != null)
		{
			TheSFXSource.PlayOneShot (LoadedClips [name]);
		}
	}

	public void PlaySFX(string name, string channel)
	{
		AudioClip clip = LoadSFX (name);

		if (clip != null)
		{
			GetAudioChannel (channel).PlayOneShot (LoadedClips [name]);
		}
	}

	public void StopSFX(string channel)
	{
		GetAudioChannel (channel).Stop ();
	}

	/// <summary>
	/// Asking for an unknown name creates its AudioSource first, so calling StopSFX on a fresh name
	/// adds a silent channel.
	/// </summary>
	public AudioSource GetAudioChannel(string name)
	{
		AddSFXChannel (name);

		return AdditionalSFXChannels [name];
	}
}
