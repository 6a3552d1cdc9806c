using System;

/// <summary>
/// A named set of sounds. PlayAudio picks a sub-group by its parameter, then a clip at random.
/// </summary>
[Serializable]
public class AudioGroup
{
	public string audioGroupName;
	public AudioSubGroup[] audioSubGroups;
}
