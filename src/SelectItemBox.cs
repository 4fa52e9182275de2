/*
 * Holds one selectable item box; its element type is taken from the first entry, or 0 when there
 * are none.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class SelectItemBox  {	
	[XmlElement(Type = typeof(SelectItemBoxDataBasic))]
	public List<SelectItemBoxDataBasic> _itemList;
	
	public SelectItemBox() {
	}
	
	public int GetSelectItemBoxElemntType() {
		if (_itemList == null || _itemList.Count == 0)
			return 0;
		return _itemList[0]._type;
	}
}
