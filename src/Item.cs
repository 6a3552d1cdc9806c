/*
 * Data component for an equippable prefab; Armory scales these stats by unlock level and adds them
 * to the body.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public ItemSlotType itemSlotType;
	public ItemMaterial itemMaterial;
	public string itemDescription;
	public Sprite itemIcon;
	public int unlockCost;
	public float massModifier;
	public float hitPointsModifier;
	public float musclePowerModifier;
	public float impactResistanceModifier;
	public Texture2D textureOverlay;
	public bool parentToRoot;
}
