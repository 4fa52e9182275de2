/// <summary>
/// WT_QUEST_WINDOW is 0 and the members count up from it.
/// </summary>
public enum WindowType
{
	WT_QUEST_WINDOW,
	WT_CHAOTIC_MOON
}
