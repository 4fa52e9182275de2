using System.Collections.Generic;

public static class TutorialData
{
	private static TutorialBasicList _tutorialBasicList = null;

	public static void ReGameInit()
	{
		_tutorialBasicList = null;
	}

	private static void LoadXML()
	{
		if (_tutorialBasicList == null)
			_tutorialBasicList = XmlManager.LoadXML("TutorialBasicList", typeof(TutorialBasicList)) as TutorialBasicList;
	}

	/// <summary>
	/// Null for a group the table doesn't hold.
	/// </summary>
	public static TutorialGroupBasicList GetTutorialGroupBasicListByGroupIndex(int _groupIndex)
	{
		LoadXML();
		return _tutorialBasicList._groupBasicList.Find(x => x._groupIndex == _groupIndex);
	}

	/// <summary>
	/// The steps of the tutorial in order, or null when it has none.
	/// </summary>
	public static List<TutorialBasic> GetTutorialBasicListByTutorialIndex(int _tutorialIndex)
	{
		LoadXML();
		List<TutorialBasic> _list = _tutorialBasicList._itemList.FindAll(x => x._tutorialIndex == _tutorialIndex);
		if (_list.Count == 0)
			return null;

		return _list;
	}
}
