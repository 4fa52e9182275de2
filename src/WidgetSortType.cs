/// <summary>
/// Widget alignment for sorting: center, left and right are numbered 1 to 3, with no zero member.
/// </summary>
public enum WidgetSortType
{
	WST_CENTER = 1,
	WST_LEFT,
	WST_RIGHT
}
