/// <summary>
/// GTT_WEAPON_UP is 0 and the members count up from it.
/// </summary>
public enum GoodsTabType
{
	GTT_WEAPON_UP
}
