using System;
using UnityEngine;

/// <summary>
/// One equipment slot. Gloves and boots also hold the right-hand copy.
/// </summary>
[Serializable]
public class ItemSlot
{
	public ItemSlotType itemSlotType;
	public GameObject equippedItem;
	public GameObject equippedItemRight;
}
