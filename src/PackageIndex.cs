/// <summary>
/// Package positions from 0; PI_5 is the fifth and last.
/// </summary>
public enum PackageIndex
{
	PI_FIRST = 0,
	PI_SECOND = 1,
	PI_THIRD = 2,
	PI_5 = 4
}
