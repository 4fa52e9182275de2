/*
 * Loads the random box list and its locale-specific text table from binary data on first use. It
 * then serves text and boxes by code through linear search. ReGameInit clears both fields so the
 * next call reloads.
 */
using System.Xml.Serialization;

public static class RandomBoxData {
	private static RandomBoxBasicList		_randomBoxBasicList			= null;
	private static LocalTextBasicList		_randomBoxBasicListText		= null;
	
	public static void ReGameInit() {
		_randomBoxBasicList			= null;
		_randomBoxBasicListText		= null;
	}

	private static void LoadXML() {
		if (_randomBoxBasicList == null) {
			_randomBoxBasicList			= (BinManager.LoadBIN("RandomBoxBasicList",						typeof(RandomBoxBasicList),		false)	as RandomBoxBasicList);			
			// The text table is loaded before LoadAfterProcess because that step calls back into
			// GetLocalText for each box's name and help.
			_randomBoxBasicListText		= (BinManager.LoadBIN("RandomBoxBasicListText" + AppLocaleData.Data.LocalePath(),	typeof(LocalTextBasicList),	false)	as LocalTextBasicList);		

			_randomBoxBasicList.LoadAfterProcess();
		}
	}

	public static string GetLocalText(int _code) {
		LoadXML();

		for (int i = 0 ; i < _randomBoxBasicListText._itemList.Count ; i++) {
			if (_randomBoxBasicListText._itemList[i]._code == _code) {
				return _randomBoxBasicListText._itemList[i]._text;
			}
		}

		return "LocalText None Code : " + _code.ToString();
	}

	public static RandomBoxBasic GetRandomBoxBasic(int _code) {		
		LoadXML();

		for (int i = 0 ; i < _randomBoxBasicList._itemList.Count ; i++) {
			// Matches on _index; a missing code is logged and returns null.
			if (_randomBoxBasicList._itemList[i]._index == _code)
				return _randomBoxBasicList._itemList[i];
		}
		GameUtil.Log("GetRandomBoxBasic null Code : " + _code);
		return null;
	}
}
