// Stand-in for the Unity engine's audio: nothing is heard; each sound played or stopped and each
// snapshot transition is written to the log.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		/// <summary>
		/// Stays as set, since nothing here advances it, unlike Unity, where it follows the playing
		/// clip's position in seconds.
		/// </summary>
		public float time;

		public void Play()
		{
			Debug.Log(name + " plays " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShotClip)
		{
			Debug.Log(name + " plays " + oneShotClip.name + " once");
		}

		public void Stop()
		{
			Debug.Log(name + " stops");
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();

		public AudioMixer(params string[] snapshotNames)
		{
			foreach (string snapshotName in snapshotNames)
				snapshots.Add(new AudioMixerSnapshot { name = snapshotName });
		}

		public AudioMixerSnapshot FindSnapshot(string name)
		{
			return snapshots.Find(snapshot => snapshot.name == name);
		}
	}

	public class AudioMixerSnapshot : Object
	{
		public void TransitionTo(float timeToReach)
		{
			Debug.Log("Mixer snapshot " + name + " over " + timeToReach + "s");
		}
	}
}

namespace UnityEngine.SceneManagement
{
}
