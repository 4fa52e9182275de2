/// <summary>
/// LARGE_TALK is 0 and the members count up from it.
/// </summary>
public enum StoryTalkBookType
{
	LARGE_TALK
}
