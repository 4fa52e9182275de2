using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// The XML element type is given as PrologTextBasic, matching the items the list holds.
/// </summary>
public class PrologTextBasicList  {	
	[XmlElement(Type = typeof(PrologTextBasic))]
	public List<PrologTextBasic> _itemList;
	
	public PrologTextBasicList() {
	}
}
