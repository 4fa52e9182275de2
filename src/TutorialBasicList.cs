using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root of the TutorialBasicList XML table: the tutorial groups and every tutorial step, steps in
/// order.
/// </summary>
public class TutorialBasicList
{
	[XmlElement(Type = typeof(TutorialGroupBasicList))]
	public List<TutorialGroupBasicList> _groupBasicList = null;

	[XmlElement(Type = typeof(TutorialBasic))]
	public List<TutorialBasic> _itemList = null;
}
