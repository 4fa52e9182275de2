// Stands in for NGUI's example inventory item template (plain: the template's data).
using UnityEngine;

/// <summary>
/// A kind of item: which equipment slot it goes in, its level range and what it attaches.
/// </summary>
[System.Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body,
		Shoulders,
		Bracers,
		Boots,
		Trinket
	}

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;

	/// <summary>
	/// Prefab put on the matching attachment points when the item is equipped.
	/// </summary>
	public GameObject attachment;
}
