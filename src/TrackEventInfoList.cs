using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root of the TrackEventInfoList XML table.
/// </summary>
public class TrackEventInfoList
{
	[XmlElement(Type = typeof(TrackEventInfo))]
	public List<TrackEventInfo> _itemList = null;
}
