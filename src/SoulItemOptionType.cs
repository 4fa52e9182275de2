/// <summary>
/// _SIZE is 0 and the members count up from it.
/// </summary>
public enum SoulItemOptionType
{
	_SIZE
}
