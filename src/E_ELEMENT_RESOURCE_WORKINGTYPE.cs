/// <summary>
/// BIG is 0 and the members count up from it.
/// </summary>
public enum E_ELEMENT_RESOURCE_WORKINGTYPE
{
	BIG
}
