/*
 * Holds the random box list and, once loaded, prepares each box's restriction list and its names
 * for display.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

[Serializable]
public class RandomBoxBasicList  {	
	[XmlElement(Type = typeof(RandomBoxBasic))]
	public List<RandomBoxBasic> _itemList;
	
	public RandomBoxBasicList() {
	}

	private string CutBBCodeToString(string _text) {
		// With "[ffffff]Box[-]" the result is "Box"; any text shorter than 11 characters throws.
		string result = _text.Substring(8); // -- [ffffff]를 제거
		result        = result.Substring(0, result.Length - 3); // [-] 를 제거
		return result;
	}

	public void LoadAfterProcess() {
		for (int i = 0 , count = _itemList.Count ; i < count ; i++) {
			_itemList[i].CreateRestrictInvenType();

			// _customNameNoneBB is cut from the full name, while _nameNoneBB is cut only after
			// RemoveEnter has shortened the name.
			string strName                               = RandomBoxData.GetLocalText(_itemList[i]._nameCode);
			_itemList[i]._customNameNoneBB = CutBBCodeToString(strName);
			_itemList[i]._name                           = RemoveEnter(strName);
			_itemList[i]._nameNoneBB                     = CutBBCodeToString(_itemList[i]._name);
			_itemList[i]._help                           = RandomBoxData.GetLocalText(_itemList[i]._helpCode);                                                      
		}
	}

	private string RemoveEnter(string _value) {
		// Matches the two characters backslash and n, not a newline, so "[ffffff]Big\nBox[-]"
		// becomes "[ffffff]Big[-]".
		string strEnter = "\\n";

		if (_value.Contains(strEnter)) {
			_value = _value.Remove(_value.IndexOf(strEnter));
			_value += "[-]";
		}

		return _value;
	}
}
