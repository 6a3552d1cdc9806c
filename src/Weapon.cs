/*
 * Item subtype with no extra fields, which GetComponent<Item> also finds.
 */
using UnityEngine;

public class Weapon : Item
{
	
}
