/// <summary>
/// Parts of the battle widget that EnableWidget and DisableWidget move, numbered as the world
/// boss and party raid widgets number their panels; the battle title moves them all.
/// </summary>
public static class WidgetMain
{
	public enum WIDGETTYPE
	{
		WT_MAINRANK = 0,
		WT_DAMAGERANK = 1,
		WT_BATTLETITLE = 2,
	}
}
