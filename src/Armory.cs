/*
 * Manages equipment for the single Character.instance: it holds per-slot prefab arrays, flattens
 * them into collectionOfItems, and equips, unequips, prices and persists items. EquipItem
 * instantiates a prefab onto the matching body bone. It then tags that bone's BodySubParts with
 * the item's material, rebuilds the combined skin texture and adds stats through AdjustStats.
 * UnequipSlot reverses the stats, destroys the copies and resets the materials to Leather. Unlock
 * levels live in the data manager's characterArmory dictionary, keyed by prefab name, and drive
 * both purchase cost and stat enhancement; Initialize must run before LoadEquipment because
 * loading resolves saved names through collectionOfItems.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Armory : MonoBehaviour
{
	/// <summary>
	/// Prefab lists per slot type; FetchItemList maps ItemSlotType values to them and CollectItems
	/// merges them in this order.
	/// </summary>
	public GameObject[] helmets;
	public GameObject[] gloves;
	public GameObject[] armors;
	public GameObject[] rings;
	public GameObject[] boots;
	public GameObject[] weapons;
	public GameObject[] offhands;

	/// <summary>
	/// Flat list of every prefab from the slot arrays, rebuilt by CollectItems; FetchItemByName
	/// searches it, so it is empty until Initialize runs.
	/// </summary>
	public List<GameObject> collectionOfItems;

	/// <summary>
	/// Cached BodySubPart components under the character, refreshed by CollectBodySubParts before
	/// each equip or unequip so children added or removed since are seen.
	/// </summary>
	public BodySubPart[] collectionOfBodySubParts;

	/// <summary>
	/// Cost scaling per unlock level: the base cost is multiplied by this value raised to the
	/// level, so at 0.5 each repeat purchase costs half the previous one.
	/// </summary>
	public float enhancementCostModifier = 0.5f;
	/// <summary>
	/// Fraction of the base bonus added per enhancement level in AdjustStats; at 0.25 and level 2
	/// an HP bonus of 20 becomes 20 + 20 × 0.5 = 30, and the two modifiers below work the same way
	/// for their stats.
	/// </summary>
	public float enhancementHpModifier = 0.25f;
	public float enhancementImpactResistanceModifier = 0.10f;
	public float enhancementMusclePowerModifier = 0.10f;

	/// <summary>
	/// Must run before FetchItemByName or LoadEquipment are used.
	/// </summary>
	public void Initialize()
	{
		CollectItems();
	}

	/// <summary>
	/// Equips a prefab into the first equipment slot whose type matches; if no slot matches,
	/// nothing happens. Gloves and Boots get a second, mirrored copy on the right side.
	/// </summary>
	public void EquipItem(GameObject item)
	{
		Equipment charEquipment = Character.instance.equipment;
		Item statItem = item.GetComponent<Item>();

		for (int i = 0; i < charEquipment.equipment.Length; i++)
		{
			ItemSlot checkSlot = charEquipment.equipment[i];

			if (checkSlot.itemSlotType==statItem.itemSlotType)
			{
				// The existing item is removed first so its stats are subtracted; the texture is
				// not rebuilt there because it is rebuilt once below.
				if (checkSlot.equippedItem!=null)
					UnequipSlot(GetItemSlotID(checkSlot.itemSlotType), false);

				GameObject equippedItem = Instantiate(item, Vector3.zero, Quaternion.identity) as GameObject;
				// Strips Unity's clone suffix so the instance name equals the prefab name, which
				// SaveEquipment stores and FetchItemByName and CheckItemUnlockStatus look up.
				equippedItem.name = equippedItem.name.Replace("(Clone)", string.Empty);
				GameObject equippedItemRight;

				Transform itemParent = FetchItemParent(statItem.itemSlotType, true);
				equippedItem.transform.SetParent(itemParent);
				// Snaps the copy onto the bone's origin with the bone's orientation and unit
				// scale.
				equippedItem.transform.localPosition = Vector3.zero;
				equippedItem.transform.localRotation = Quaternion.identity;
				equippedItem.transform.localScale = new Vector3(1, 1, 1);
				// With parentToRoot the item moves under the character root; SetParent keeps its
				// world pose, so it starts at the bone but no longer follows it as a child.
				if (equippedItem.GetComponent<Item>().parentToRoot)
					equippedItem.transform.SetParent(Character.instance.gameObject.transform);

				// Refreshes the sub-part cache, then marks every sub-part of the same BodyPart
				// with the item's material so BodySubPart picks the matching impact sound.
				CollectBodySubParts();
				BodyPart equippedPart = itemParent.GetComponent<BodySubPart>().parentPart;
				foreach (BodySubPart bsp in collectionOfBodySubParts)
				{
					if (bsp.parentPart==equippedPart)
						bsp.itemMaterial = statItem.itemMaterial;
				}

				// Joints inside the item are tied to the bone's Rigidbody so the item stays
				// physically attached to the limb.
				if (equippedItem.GetComponentInChildren<Joint>()!=null)
					equippedItem.GetComponentInChildren<Joint>().connectedBody = itemParent.GetComponent<Rigidbody>();

				checkSlot.equippedItem = equippedItem;

				if (checkSlot.itemSlotType==ItemSlotType.Gloves || checkSlot.itemSlotType==ItemSlotType.Boots)
				{
					equippedItemRight = Instantiate(item, Vector3.zero, Quaternion.identity) as GameObject;
					equippedItemRight.name = equippedItemRight.name.Replace("(Clone)", string.Empty);

					Transform itemParentRight = FetchItemParent(statItem.itemSlotType, false);
					equippedItemRight.transform.SetParent(itemParentRight);
					equippedItemRight.transform.localPosition = Vector3.zero;
					equippedItemRight.transform.localRotation = Quaternion.identity;
					// The negative z scale mirrors the left-side model for the right hand or foot.
					equippedItemRight.transform.localScale = new Vector3(1, 1, -1);
					if (equippedItemRight.GetComponent<Item>().parentToRoot)
						equippedItemRight.transform.SetParent(Character.instance.gameObject.transform);

					BodyPart equippedPartRight = itemParentRight.GetComponent<BodySubPart>().parentPart;
					foreach (BodySubPart bsp in collectionOfBodySubParts)
					{
						if (bsp.parentPart==equippedPartRight)
							bsp.itemMaterial = statItem.itemMaterial;
					}

					if (equippedItemRight.GetComponentInChildren<Joint>()!=null)
						equippedItemRight.GetComponentInChildren<Joint>().connectedBody = itemParentRight.GetComponent<Rigidbody>();

					checkSlot.equippedItemRight = equippedItemRight;
				}

				// Stores the modified slot back into the array it was read from so the equipped
				// references are kept there.
				charEquipment.equipment[i]=checkSlot;

				// The texture is rebuilt only after the slot is filled because
				// UpdateCharacterTexture reads overlays from the slots; stats are added once for a
				// pair, since AdjustStats handles both sides itself.
				UpdateCharacterTexture();
				AdjustStats(Character.instance, statItem, true);
				break;
			}
		}

		
	}

	/// <summary>
	/// Removes the item in slotID, subtracting stats first while equippedItem still exists, because
	/// AdjustStats reads its Item component and name. The slot must hold an item, and EquipItem
	/// checks this before calling. updateTexture lets a caller that re-equips right away skip a
	/// redundant rebuild.
	/// </summary>
	public void UnequipSlot(int slotID, bool updateTexture)
	{
		CollectBodySubParts();
		AdjustStats(Character.instance, Character.instance.equipment.equipment[slotID].equippedItem.GetComponent<Item>(), false);
		Destroy(Character.instance.equipment.equipment[slotID].equippedItem);
		Character.instance.equipment.equipment[slotID].equippedItem = null;

		Transform itemParent = FetchItemParent(Character.instance.equipment.equipment[slotID].itemSlotType, true);
		BodyPart equippedPart = itemParent.GetComponent<BodySubPart>().parentPart;
		// Sub-parts of the emptied bone fall back to Leather, which plays the plain body impact
		// sound.
		foreach (BodySubPart bsp in collectionOfBodySubParts)
		{
			if (bsp.parentPart==equippedPart)
				bsp.itemMaterial = ItemMaterial.Leather;
		}

		// Paired slots also destroy the right-side copy and reset that bone's materials.
		if (Character.instance.equipment.equipment[slotID].itemSlotType==ItemSlotType.Gloves || Character.instance.equipment.equipment[slotID].itemSlotType==ItemSlotType.Boots)
		{
			Destroy(Character.instance.equipment.equipment[slotID].equippedItemRight);
			Character.instance.equipment.equipment[slotID].equippedItemRight = null;

			Transform itemParentRight = FetchItemParent(Character.instance.equipment.equipment[slotID].itemSlotType, false);
			BodyPart equippedPartRight = itemParentRight.GetComponent<BodySubPart>().parentPart;
			foreach (BodySubPart bsp in collectionOfBodySubParts)
			{
				if (bsp.parentPart==equippedPartRight)
					bsp.itemMaterial = ItemMaterial.Leather;
			}
		}

		if (updateTexture)
			UpdateCharacterTexture();
	}

	/// <summary>
	/// Blends the base texture with the overlays of the helmet, armor, gloves and boots slots, then
	/// assigns the result to every limb material. Slots are indexed by casting ItemSlotType to int,
	/// so the equipment array must be laid out in enum order; an empty slot passes null to the
	/// combiner.
	/// </summary>
	public void UpdateCharacterTexture()
	{
		Texture2D combinedTexture;

		Texture2D helmetTexture = null;
		Texture2D glovesTexture = null;
		Texture2D armorTexture = null;
		Texture2D bootsTexture = null;

		if (Character.instance.equipment.equipment[(int)ItemSlotType.Helmet].equippedItem!=null)
			helmetTexture = Character.instance.equipment.equipment[(int)ItemSlotType.Helmet].equippedItem.GetComponent<Item>().textureOverlay;
		if (Character.instance.equipment.equipment[(int)ItemSlotType.Armor].equippedItem!=null)
			armorTexture = Character.instance.equipment.equipment[(int)ItemSlotType.Armor].equippedItem.GetComponent<Item>().textureOverlay;
		if (Character.instance.equipment.equipment[(int)ItemSlotType.Gloves].equippedItem!=null)
			glovesTexture = Character.instance.equipment.equipment[(int)ItemSlotType.Gloves].equippedItem.GetComponent<Item>().textureOverlay;
		if (Character.instance.equipment.equipment[(int)ItemSlotType.Boots].equippedItem!=null)
			bootsTexture = Character.instance.equipment.equipment[(int)ItemSlotType.Boots].equippedItem.GetComponent<Item>().textureOverlay;

		combinedTexture = TextureCombiner.CombineCharacterTextures(Character.instance.baseTexture, helmetTexture, armorTexture, glovesTexture, bootsTexture);

		// All six limbs receive the same combined texture, each on its BodyPart's own material
		// instance.
		Character.instance.bpHead.limbMat.SetTexture("_MainTexture", combinedTexture);
		Character.instance.bpTorso.limbMat.SetTexture("_MainTexture", combinedTexture);
		Character.instance.bpLeftArm.limbMat.SetTexture("_MainTexture", combinedTexture);
		Character.instance.bpRightArm.limbMat.SetTexture("_MainTexture", combinedTexture);
		Character.instance.bpLeftLeg.limbMat.SetTexture("_MainTexture", combinedTexture);
		Character.instance.bpRightLeg.limbMat.SetTexture("_MainTexture", combinedTexture);
	}

	/// <summary>
	/// Adds the stat bonuses of statItem to the body parts its slot covers when addRemove is true
	/// and subtracts them when it is false, so equip and unequip use the same call. Bonuses grow
	/// with the enhancement level, which is one less than the purchase count and clamped to 0 for
	/// items never bought, so a first purchase gives the base value. Current hitpoints and muscle
	/// power are reset to the new maximums.
	/// </summary>
	public void AdjustStats(Character character, Item statItem, bool addRemove)
	{
		float massModifier = 0f;
		int unlockedLevel = CheckItemUnlockStatus(statItem.name);
		int level = unlockedLevel - 1;

		if (level<0)
			level = 0;

		// Armor mass is split into thirds across three torso bones, so a massModifier of 3 adds 1
		// to each; other slots add the full modifier to each bone they affect.
		if (statItem.massModifier!=0)
			massModifier = AddRemoveStat(addRemove, statItem.massModifier/3);

		// Muscle power is adjusted for every slot type, including Ring, which changes nothing
		// else.
		character.maxMusclePower += AddRemoveStat(addRemove, statItem.musclePowerModifier + (statItem.musclePowerModifier * (enhancementMusclePowerModifier * level)));
		character.currentMusclePower = character.maxMusclePower;

		switch (statItem.itemSlotType)
		{
			case ItemSlotType.Helmet:
				character.bpHead.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpHead.currentHitpoints = character.bpHead.maxHitpoints;
				character.bpHead.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				character.playerHead.mass += AddRemoveStat(addRemove, statItem.massModifier);
				break;
			// Gloves apply their full bonuses to both arms, so a pair counts twice.
			case ItemSlotType.Gloves:
				character.bpLeftArm.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpLeftArm.currentHitpoints = character.bpLeftArm.maxHitpoints;
				character.bpRightArm.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpRightArm.currentHitpoints = character.bpRightArm.maxHitpoints;
				character.bpLeftArm.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				character.bpRightArm.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				character.playerLeftHand.mass += AddRemoveStat(addRemove, statItem.massModifier);
				character.playerRightHand.mass += AddRemoveStat(addRemove, statItem.massModifier);
				break;
			case ItemSlotType.Armor:
				character.bpTorso.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpTorso.currentHitpoints = character.bpTorso.maxHitpoints;
				character.bpTorso.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				character.playerPelvis.mass += massModifier;
				character.playerTorsoLower.mass += massModifier;
				character.playerTorsoMiddle.mass += massModifier;
				break;
			case ItemSlotType.Ring:
				break;
			case ItemSlotType.Boots:
				character.bpLeftLeg.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpLeftLeg.currentHitpoints = character.bpLeftLeg.maxHitpoints;
				character.bpRightLeg.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpRightLeg.currentHitpoints = character.bpRightLeg.maxHitpoints;
				character.bpLeftLeg.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				character.bpRightLeg.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				character.playerLeftFoot.mass += AddRemoveStat(addRemove, statItem.massModifier);
				character.playerRightFoot.mass += AddRemoveStat(addRemove, statItem.massModifier);
				break;
			case ItemSlotType.Weapon:
				character.bpRightArm.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpRightArm.currentHitpoints = character.bpRightArm.maxHitpoints;
				character.playerRightHand.mass += AddRemoveStat(addRemove, statItem.massModifier);
				character.bpRightArm.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				break;
			case ItemSlotType.Offhand:
				character.bpLeftArm.maxHitpoints += AddRemoveStat(addRemove, statItem.hitPointsModifier + (statItem.hitPointsModifier * (enhancementHpModifier * level)));
				character.bpLeftArm.currentHitpoints = character.bpLeftArm.maxHitpoints;
				character.playerLeftHand.mass += AddRemoveStat(addRemove, statItem.massModifier);
				character.bpLeftArm.impactResistance += AddRemoveStat(addRemove, statItem.impactResistanceModifier + (statItem.impactResistanceModifier * (enhancementImpactResistanceModifier * level)));
				break;
		}
	}

	/// <summary>
	/// Returns amount or its negation, which lets one formula serve both equip and unequip.
	/// </summary>
	private float AddRemoveStat(bool increase, float amount)
	{
		if (increase)
			return amount;
		else
			return -amount;
	}

	/// <summary>
	/// Returns the first slot of the given type, or a new empty ItemSlot if none exists.
	/// </summary>
	public ItemSlot GetItemSlotByType(ItemSlotType itemSlotType)
	{
		ItemSlot checkSlot = new ItemSlot();

		for (int i = 0; i < Character.instance.equipment.equipment.Length; i++)
		{
			if (Character.instance.equipment.equipment[i].itemSlotType==itemSlotType)
				return Character.instance.equipment.equipment[i];
		}

		return checkSlot;
	}

	/// <summary>
	/// Index of the first slot of the given type; returns 10 when no slot matches.
	/// </summary>
	public int GetItemSlotID(ItemSlotType itemSlotType)
	{
		for (int i = 0; i < Character.instance.equipment.equipment.Length; i++)
		{
			if (Character.instance.equipment.equipment[i].itemSlotType==itemSlotType)
				return i;
		}

		return 10;
	}

	/// <summary>
	/// Maps an ItemSlotType value, given as an int, to its prefab array; unknown values return
	/// null.
	/// </summary>
	public GameObject[] FetchItemList(int itemSlotIndex)
	{
		switch (itemSlotIndex)
		{
			case (int)ItemSlotType.Helmet:
				return helmets;
			case (int)ItemSlotType.Gloves:
				return gloves;
			case (int)ItemSlotType.Armor:
				return armors;
			case (int)ItemSlotType.Ring:
				return rings;
			case (int)ItemSlotType.Boots:
				return boots;
			case (int)ItemSlotType.Weapon:
				return weapons;
			case (int)ItemSlotType.Offhand:
				return offhands;
			default:
				return null;
		}
	}

	/// <summary>
	/// Bone that an item of the given type attaches to. left matters only for Gloves and Boots;
	/// rings and offhands use the left hand, weapons the right hand, and unknown types return null.
	/// </summary>
	public Transform FetchItemParent(ItemSlotType itemType, bool left)
	{
		switch (itemType)
		{
			case ItemSlotType.Helmet:
				return Character.instance.playerHead.transform;
			case ItemSlotType.Gloves:
				if (left==true)
					return Character.instance.playerLeftHand.transform;
				else
					return Character.instance.playerRightHand.transform;
			case ItemSlotType.Armor:
				return Character.instance.playerTorsoMiddle.transform;
			case ItemSlotType.Ring:
				return Character.instance.playerLeftHand.transform;
			case ItemSlotType.Boots:
				if (left==true)
					return Character.instance.playerLeftFoot.transform;
				else
					return Character.instance.playerRightFoot.transform;
			case ItemSlotType.Weapon:
				return Character.instance.playerRightHand.transform;
			case ItemSlotType.Offhand:
				return Character.instance.playerLeftHand.transform;
			default:
				return null;
		}
	}

	/// <summary>
	/// Linear search by exact name; returns the first match, or null if there is none.
	/// </summary>
	public GameObject FetchItemByName(string itemName)
	{
		foreach (GameObject go in collectionOfItems)
		{
			if (go.name==itemName)
				return go;
		}

		return null;
	}

	/// <summary>
	/// Records the names of equipped items under the character's name, replacing any earlier list.
	/// Right-side copies are not stored because EquipItem recreates them. Only the in-memory data
	/// changes here, and writing it out is left to dataManager.Save.
	/// </summary>
	public void SaveEquipment()
	{
		List<string> storeEquipment = new List<string>();

		foreach (ItemSlot iSlot in Character.instance.equipment.equipment)
		{
			if (iSlot.equippedItem!=null)
				storeEquipment.Add(iSlot.equippedItem.name);
		}

		if (GameMaster.instance.dataManager.data.characterEquipment.ContainsKey(Character.instance.characterName))
			GameMaster.instance.dataManager.data.characterEquipment[Character.instance.characterName] = storeEquipment;
		else
			GameMaster.instance.dataManager.data.characterEquipment.Add(Character.instance.characterName, storeEquipment);
	}

	/// <summary>
	/// Re-equips saved items by name, skipping names not found in collectionOfItems; each EquipItem
	/// replaces whatever is already in the slot.
	/// </summary>
	public void LoadEquipment()
	{
		if (GameMaster.instance.dataManager.data.characterEquipment!=null && GameMaster.instance.dataManager.data.characterEquipment.Count>0)
		{
			if (GameMaster.instance.dataManager.data.characterEquipment.ContainsKey(Character.instance.characterName))
			{
				foreach (string s in GameMaster.instance.dataManager.data.characterEquipment[Character.instance.characterName])
				{
					GameObject fetchItem = FetchItemByName(s);
					if (fetchItem!=null)
						EquipItem(fetchItem);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds collectionOfItems from the slot arrays in slot order, skipping any array that is
	/// null.
	/// </summary>
	public void CollectItems()
	{
		collectionOfItems = new List<GameObject>();

		if (helmets!=null)
		{
			foreach (GameObject go in helmets)
			{
				collectionOfItems.Add(go);
			}
		}

		if (gloves!=null)
		{
			foreach (GameObject go in gloves)
			{
				collectionOfItems.Add(go);
			}
		}

		if (armors!=null)
		{
			foreach (GameObject go in armors)
			{
				collectionOfItems.Add(go);
			}
		}

		if (rings!=null)
		{
			foreach (GameObject go in rings)
			{
				collectionOfItems.Add(go);
			}
		}

		if (boots!=null)
		{
			foreach (GameObject go in boots)
			{
				collectionOfItems.Add(go);
			}
		}

		if (weapons!=null)
		{
			foreach (GameObject go in weapons)
			{
				collectionOfItems.Add(go);
			}
		}

		if (offhands!=null)
		{
			foreach (GameObject go in offhands)
			{
				collectionOfItems.Add(go);
			}
		}
	}

	public void CollectBodySubParts()
	{
		// Searches the whole character hierarchy, so limbs and items added since the last call are
		// included.
		collectionOfBodySubParts = Character.instance.transform.GetComponentsInChildren<BodySubPart>();
	}

	/// <summary>
	/// Returns how many times the item was bought, or 0 if it never was.
	/// </summary>
	public int CheckItemUnlockStatus(string item)
	{
		if (GameMaster.instance.dataManager.data.characterArmory.ContainsKey(item))
			return GameMaster.instance.dataManager.data.characterArmory[item];
		else
			return 0;
	}

	/// <summary>
	/// Charges the price for the next unlock level, records the purchase, saves and reports it. The
	/// cost is unlockCost × enhancementCostModifier^level, rounded up: with unlockCost 100 and a
	/// modifier of 0.5, level 0 costs 100, level 1 costs 50 and level 3 costs 12.5, rounded to 13.
	/// </summary>
	public void BuyItem(GameObject item)
	{
		Item statItem = item.GetComponent<Item>();
		int unlockedLevel = CheckItemUnlockStatus(item.name);
		// Subtract gold
		PlayerData pData = GameMaster.instance.dataManager.data.player;
		pData.gold -= Mathf.CeilToInt(statItem.unlockCost * Mathf.Pow(enhancementCostModifier, unlockedLevel));
		// Save to armory
		SaveToArmory(item.name);
		// Save game data
		GameMaster.instance.dataManager.Save();
		// Report the purchase
		Harpoon.Metrics.Event.PurchaseItem(item.name, statItem.unlockCost, Harpoon.Metrics.Event.InGameCurrency.Soft);
	}

	/// <summary>
	/// Increments the item's purchase count, starting at 1 on the first purchase.
	/// </summary>
	public void SaveToArmory(string item)
	{
		if (GameMaster.instance.dataManager.data.characterArmory.ContainsKey(item))
			GameMaster.instance.dataManager.data.characterArmory[item]++;
		else
			GameMaster.instance.dataManager.data.characterArmory.Add(item, 1);
	}
}
