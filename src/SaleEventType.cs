/// <summary>
/// SET_SERVER_EVENT is 0 and the members count up from it.
/// </summary>
public enum SaleEventType
{
	SET_SERVER_EVENT
}
