using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// The XML element type is given as LocalTextBasic while the list holds PrologTextBasic.
/// </summary>
public class PrologTextBasicList  {	
	[XmlElement(Type = typeof(LocalTextBasic))]
	public List<PrologTextBasic> _itemList;
	
	public PrologTextBasicList() {
	}
}
