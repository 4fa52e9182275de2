/// <summary>
/// LARGE_TALK is 0 and the members count up from it: a large talk (a story's talk list) and a small talk (a range of
/// battle-script steps on a background map), as StoryTalkBook holds them.
/// </summary>
public enum StoryTalkBookType
{
	LARGE_TALK,
	SMALL_TALK
}
