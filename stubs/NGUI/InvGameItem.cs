// Stands in for NGUI's example inventory item instance (plain: an item made from a template).
/// <summary>
/// One item the player owns: its template with a quality and a level.
/// </summary>
[System.Serializable]
public class InvGameItem
{
	/// <summary>
	/// Twelve grades, 0 to 11.
	/// </summary>
	public enum Quality
	{
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary
	}

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	private int _baseItemID;
	private InvBaseItem _baseItem;

	public InvGameItem(int _id, InvBaseItem _item)
	{
		_baseItemID = _id;
		_baseItem = _item;
	}

	public int baseItemID { get { return _baseItemID; } }

	public InvBaseItem baseItem { get { return _baseItem; } }
}
