using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The lessons of one tutorial group, in list order.
/// </summary>
public class TutorialGroupBasicList
{
	public int _groupIndex;

	[XmlElement(Type = typeof(TutorialGroupBasic))]
	public List<TutorialGroupBasic> _groupList = null;
}
