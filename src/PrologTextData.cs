/// <summary>
/// Lazily loads the prologue text list from XML and returns the text for a code by linear search.
/// When no entry matches, it returns a "PrologText None Code" message naming the code. ReGameInit
/// forces a reload.
/// </summary>
public static class PrologTextData {
	private static PrologTextBasicList		_prologTextBasicList			= null;

	public static void ReGameInit() {
		_prologTextBasicList = null;
	}

	private static void LoadXML() {
		if (_prologTextBasicList == null) {
			_prologTextBasicList			= (XmlManager.LoadXML("PrologTextBasicList",	typeof(PrologTextBasicList))	as PrologTextBasicList);
		}
	}

	public static string GetLocalText(int _code) {
		LoadXML();

		for (int i = 0 ; i < _prologTextBasicList._itemList.Count ; i++) {
			if (_prologTextBasicList._itemList[i]._code == _code)
				return _prologTextBasicList._itemList[i]._text;
		}
		return "PrologText None Code : " + _code.ToString();
	}
}
