/// <summary>
/// CST_LEVELUP is 0 and the members count up from it.
/// </summary>
public enum CostumeSalesType
{
	CST_LEVELUP,
	CST_EVENT
}
