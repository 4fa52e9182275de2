/// <summary>
/// CST_NEW is 0 and the members count up from it.
/// </summary>
public enum CostumeSetType
{
	CST_NEW
}
