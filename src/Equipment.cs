using System;

/// <summary>
/// A character's slots, one per ItemSlotType, at the index of its value.
/// </summary>
[Serializable]
public class Equipment
{
	public ItemSlot[] equipment;
}
