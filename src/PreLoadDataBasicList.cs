/*
 * Deserialized container for the sound preload entries and the character codes that PreLoadData
 * searches.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

// 사운드 프리로드 데이터
public class PreLoadDataBasicList  {	
	[XmlElement(Type = typeof(PreLoadDataBasic))]
	public List<PreLoadDataBasic> _itemList;

	[XmlElement(Type = typeof(int))]
	public List<int> _charUniqueCode;

	public PreLoadDataBasicList() {
	}
}
