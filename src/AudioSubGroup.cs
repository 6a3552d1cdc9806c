using System;
using UnityEngine;

[Serializable]
public class AudioSubGroup
{
	public AudioClip[] audioClips;
}
