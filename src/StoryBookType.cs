/// <summary>
/// SCRIPT is 0 and the members count up from it.
/// </summary>
public enum StoryBookType
{
	SCRIPT,
	NOVEL
}
