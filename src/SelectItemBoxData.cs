/*
 * Loads each select item box from an XML file named after its code, and caches it by file name
 * until ReGameInit.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public static class SelectItemBoxData {
	private static Dictionary<string, SelectItemBox> _selectItemBoxDic = new Dictionary<string, SelectItemBox>();

	public static void ReGameInit() {
		_selectItemBoxDic.Clear();
	}

	public static SelectItemBox GetSelectItemBox(int _code) {
		SelectItemBox findBox = null;
		string fileName = "SelectItemBox" + _code.ToString();
		if (_selectItemBoxDic.ContainsKey(fileName)) {
			_selectItemBoxDic.TryGetValue(fileName, out findBox);
		}
		else {
			findBox		= (XmlManager.LoadXML(fileName, typeof(SelectItemBox)) as SelectItemBox);
			// A null result is cached too, so a missing file is not loaded again until ReGameInit
			// clears the dictionary.
			_selectItemBoxDic.Add(fileName, findBox);
		}
		if (findBox == null)
			GameUtil.Log("SelectCharBoxData SelectItemBox NotFound" + _code);

		return findBox;
	}
}
