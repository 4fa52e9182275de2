/// <summary>
/// One lesson of a tutorial group; a negative _tutorialIndex marks a group with no lessons.
/// </summary>
public class TutorialGroupBasic
{
	public int _tutorialIndex;
	public string _tutorialName;
}
