/// <summary>
/// SIA_ITEM1 is 0 and the members count up from it.
/// </summary>
public enum SoulItemArray
{
	SIA_ITEM1,
	SIA_ITEM2,
	SIA_ITEM3
}
