/// <summary>
/// What an item is made of; it picks the impact sound of the limbs that wear it.
/// </summary>
public enum ItemMaterial
{
	Leather,
	Metal,
	Wood
}
