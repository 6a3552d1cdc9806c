/*
 * Armor is an empty subclass of Item that adds no members of its own.
 */
using UnityEngine;

public class Armor : Item
{
}
