/// <summary>
/// Item inventory categories of resources.
/// </summary>
public static class ResourcesManager
{
	public enum Type
	{
		RT_NORMAL = 1,
	}
}
