/// <summary>
/// INVENVIEW is 0 and the members count up from it.
/// </summary>
public enum ItemViewerState
{
	INVENVIEW
}
