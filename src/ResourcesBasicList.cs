/*
 * Holds all resource entries and fills in their localized name, help, purpose and tooltip texts
 * after loading.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class ResourcesBasicList  {	
	[XmlElement(Type = typeof(ResourcesBasic))]
	public List<ResourcesBasic> _itemList;

	private string CutBBCodeToString(string _text) {
		// Keeps the text between an 8-character leading tag and a 3-character closing tag; any
		// input shorter than 11 characters throws.
		string result = _text.Substring(8); // -- [ffffff]를 제거
		result        = result.Substring(0, result.Length - 3); // [-] 를 제거
		return result;
	}
	
	public ResourcesBasicList() {
	}

	public void SetLocalText() {
		for (int i = 0 ; i < _itemList.Count ; i++) {
			_itemList[i]._name			= LocalTextData.GetLocalText(_itemList[i]._nameCode);
			// _nameNoneBB is derived from the localized name, so it must be set after _name.
			_itemList[i]._nameNoneBB	= CutBBCodeToString(_itemList[i]._name);
			_itemList[i]._help			= LocalTextData.GetLocalText(_itemList[i]._helpCode);
			_itemList[i]._purposeHelp	= LocalTextData.GetLocalText(_itemList[i]._purposeHelpCode);			
			_itemList[i]._tooltipHelp	= LocalTextData.GetLocalText(_itemList[i]._tooltipHelpCode);
		}
	}
}
