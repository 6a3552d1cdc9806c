/// <summary>
/// The equipment slots. Character's equipment array is indexed by this value.
/// </summary>
public enum ItemSlotType
{
	Helmet,
	Gloves,
	Armor,
	Ring,
	Boots,
	Weapon,
	Offhand
}
