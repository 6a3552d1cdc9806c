using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Audio manager.
/// A central manager for handling all audio in the game
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioMixer backgroundMixer;
	public AudioMixer voiceMixer;
	public static AudioManager instance;
	public AudioGroup[] audioGroups;
	public AudioClip[] singleClips;
	public AudioClip[] musicClips;
	public bool soundEnabled = true;
	public bool musicEnabled = true;
	public float audioCooldownTime = 0.25f;
	private float audioCooldownTimer;
	private AudioSource audioSourceEffects;
	private AudioSource audioSourceEffectsLayer;
	private AudioSource audioSourceVoice;
	private AudioSource audioSourceMusic;
	private AudioSource audioSourceAmbient;
		
	/// <summary>
	/// Initialize this instance.
	/// Find the audio source components
	/// </summary>
	public void Initialize ()
	{
		// Must run before any play, mute or toggle call. Each named child must exist with an
		// AudioSource, or setup throws.
		instance = this;
		audioSourceEffects = transform.FindChild ("EffectsSource").GetComponent<AudioSource> ();
		audioSourceEffectsLayer = transform.FindChild ("EffectsLayerSource").GetComponent<AudioSource> ();
		audioSourceMusic = transform.FindChild ("MusicSource").GetComponent<AudioSource> ();
		audioSourceAmbient = transform.FindChild ("AmbientSource").GetComponent<AudioSource> ();
		audioSourceVoice = transform.FindChild ("VoiceSource").GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Plays the audio.
	/// </summary>
	/// <param name="audioGroup">Audio group.</param>
	/// <param name="audioParameter">Audio parameter</param>
	/// <param name="audioParameterMaxValue">Audio parameter max value.</param>
	/// <param name="useAudioCooldown">Use audio cooldown.</param>
	/// <param name="isVoice">Is voice.</param>
	public void PlayAudio (string audioGroup, float audioParameter = 0f, float audioParameterMaxValue = 0f,
		bool useAudioCooldown = false, bool isVoice = false)
	{
		if (soundEnabled) 
		{
			// Just suppress the audio if we haven't reached the cooldown time for this audio group since it's been triggered
			if (useAudioCooldown && audioCooldownTimer > 0) 
			{
				return;
			}

			// Lookup the audio group from the parameter and figure out the correct audio cue in the 
			// array of audio cues = based on a percentage of the given parameter
			for (int i = 0; i < audioGroups.Length; i++) 
			{
				if (audioGroups [i].audioGroupName == audioGroup) 
				{
					int arrayIndex = 0;
					float tempValue = audioParameter;
					// If we are over the max value, set the parameter to be our max value
					if (tempValue > audioParameterMaxValue) 
					{
						tempValue = audioParameterMaxValue;
					} 
					// If we are below zero, set the parameter to the minimum (0)
					else if (tempValue < 0) 
					{
						tempValue = 0;
					}

					// Get the arr index to play
					if (audioParameterMaxValue != 0) 
					{
						float calcValue = tempValue / audioParameterMaxValue;
						// Maps the clamped parameter onto the sub-group range. With 5 sub-groups,
						// parameter 5 and max 10 give 0.5 * 4 = 2; the max value gives the last
						// index. A zero max always uses index 0.
						arrayIndex = (int)Mathf.Floor (calcValue * (audioGroups [i].audioSubGroups.GetLength (0) - 1f));
					}

					// Set the audio source clip to the audio source
					if (isVoice) 
					{
						// The VoicePain & VoiceJump voices have randomness built in, only sets above index 1 play every time
						if (audioGroup == "VoicePain" || audioGroup == "VoiceJump") 
						{
							if (arrayIndex > 1) 
							{
								// The integer form of Random.Range excludes its upper bound, so
								// any clip in the set can be picked.
								audioSourceVoice.clip = audioGroups [i].audioSubGroups [arrayIndex].audioClips [Random.Range (0, audioGroups [i].audioSubGroups [arrayIndex].audioClips.GetLength (0))];
								audioSourceVoice.Play ();
							} 
							else 
							{
								int rolled = 0;
								float maxRange = 0f;
								if (arrayIndex == 0) 
								{
									maxRange = 3f;
								}
								else if (arrayIndex == 1) 
								{
									maxRange = 4f;
								}
									
								// The float roll is truncated, so it is 0 about a third of the
								// time at index 0 and about a quarter at index 1, and then nothing
								// plays.
								rolled = (int)Random.Range (0f, maxRange);
								if (rolled > 0) 
								{
									audioSourceVoice.clip = audioGroups [i].audioSubGroups [arrayIndex].audioClips [Random.Range (0, audioGroups [i].audioSubGroups [arrayIndex].audioClips.GetLength (0))];
									audioSourceVoice.Play ();
								}
							}
						} 
						else 
						{
							audioSourceVoice.clip = audioGroups [i].audioSubGroups [arrayIndex].audioClips [Random.Range (0, audioGroups [i].audioSubGroups [arrayIndex].audioClips.GetLength (0))];
							audioSourceVoice.Play ();
						}
					}
					// Loose limb sounds are played on a separate source
					else if (audioGroup == "LooseLimb") 
					{
						// Play on its own source replaces the previous loose limb clip instead of
						// overlapping it the way PlayOneShot does.
						audioSourceEffectsLayer.clip = audioGroups [i].audioSubGroups [arrayIndex].audioClips [Random.Range (0, audioGroups [i].audioSubGroups [arrayIndex].audioClips.GetLength (0))];
						audioSourceEffectsLayer.Play ();
					}
					else 
					{
						// Just play the audioclip directly
						audioSourceEffects.PlayOneShot (audioGroups [i].audioSubGroups [arrayIndex].audioClips [Random.Range (0, audioGroups [i].audioSubGroups [arrayIndex].audioClips.GetLength (0))]);
					}

					if (useAudioCooldown) 
					{
						// Set even when the voice roll played nothing. No cooldown starts when no
						// group name matched.
						audioCooldownTimer = audioCooldownTime;
					}

					break;
				}
			}
		}
	}

	/// <summary>
	/// Plays the single.
	/// </summary>
	/// <param name="audio">Audio.</param>
	public void PlaySingle (string audio)
	{
		if (soundEnabled) 
		{
			foreach (AudioClip clip in singleClips) 
			{
				// There is no break, so every clip with this name plays.
				if (clip.name == audio) 
				{
					audioSourceEffects.PlayOneShot (clip);
				}
			}
		}
	}

	/// <summary>
	/// Plays the music.
	/// </summary>
	/// <param name="audio">Audio.</param>
	public void PlayMusic (string audio)
	{
		AudioMixerSnapshot snapshotMusic = backgroundMixer.FindSnapshot("SnapshotMusic");
		AudioMixerSnapshot snapshotAmbient = backgroundMixer.FindSnapshot("SnapshotAmbient");

		foreach (AudioClip clip in musicClips) 
		{
			if (clip.name == audio) 
			{	
				// No clip is assigned here. Only the snapshot and the music source's position
				// change, and other names do nothing.
				if (audio == "MountainAmbientLoop") 
				{
					snapshotAmbient.TransitionTo (0.8f);	
				} 
				else if(audio == "MusicLoop")
				{
					audioSourceMusic.time = 0;
					snapshotMusic.TransitionTo (.1f);	
				}
			}
		}
	}

	/// <summary>
	/// Mutes the voice.
	/// </summary>
	/// <param name="isMuted">If set to <c>true</c> is muted.</param>
	public void MuteVoice(bool isMuted)
	{
		AudioMixerSnapshot snapshotDefault = voiceMixer.FindSnapshot("SnapshotDefault");
		AudioMixerSnapshot snapshotMute = voiceMixer.FindSnapshot("SnapshotMute");

		if(isMuted)
		{
			snapshotMute.TransitionTo (.1f);
		}
		else if (!isMuted) 
		{
			// Stops the current line so it doesn't resume once the default snapshot is back.
			audioSourceVoice.Stop ();
			snapshotDefault.TransitionTo (.1f);
		}
	}

	/// <summary>
	/// Toggles the music
	/// </summary>
	void ToggleMusic ()
	{
		if (musicEnabled) 
		{
			// Only source volumes change, and PlayMusic doesn't check this flag.
			audioSourceMusic.volume = 0;
			audioSourceAmbient.volume = 0;
			musicEnabled = false;
		} 
		else if (!musicEnabled) 
		{
			audioSourceMusic.volume = 1;
			audioSourceAmbient.volume = 1;
			musicEnabled = true;
		}
	}

	/// <summary>
	/// Toggles all audio in game
	/// </summary>
	void ToggleSound ()
	{
		if (soundEnabled) 
		{
			// Zero volume silences sounds already playing. The flag stops new ones.
			audioSourceEffects.volume = 0;
			audioSourceEffectsLayer.volume = 0;
			audioSourceVoice.volume = 0;
			soundEnabled = false;
		} 
		else if (!soundEnabled) 
		{
			audioSourceEffects.volume = 1;
			audioSourceEffectsLayer.volume = 1;
			audioSourceVoice.volume = 1;
			soundEnabled = true;
		}
	}

	void Update ()
	{
		if (audioCooldownTimer > 0) 
		{
			audioCooldownTimer -= Time.deltaTime;
		}
	}
}
