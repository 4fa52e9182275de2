/// <summary>
/// CGT_AWAKEN is 0 and the members count up from it.
/// </summary>
public enum CharGrowType
{
	CGT_AWAKEN,
	CGT_STAT
}
