/// <summary>
/// PDT_BUY_THIS_PACKAGE is 0 and the members count up from it.
/// </summary>
public enum PackageDisableType
{
	PDT_BUY_THIS_PACKAGE,
	PDT_BUY_ALL_PACKAGE
}
