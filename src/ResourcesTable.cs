/// <summary>
/// RT_KEY is 0 and the members count up from it.
/// </summary>
public enum ResourcesTable
{
	RT_KEY
}
