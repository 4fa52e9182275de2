/// <summary>
/// Holds the display kinds of scout shop goods.
/// </summary>
public class ShopDisplay
{
	/// <summary>
	/// A goods entry's display type; ST_MILEAGE takes ShopDisplayType.SDT_MILEAGE's value.
	/// </summary>
	public enum DisplayState
	{
		ST_NORMAL,
		ST_MILEAGE,
		ST_COOKIE = 6,
		ST_PETITION
	}
}
