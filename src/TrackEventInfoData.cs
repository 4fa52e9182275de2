using System.Collections.Generic;

public static class TrackEventInfoData
{
	private static TrackEventInfoList _trackEventInfoList = null;

	public static void ReGameInit()
	{
		_trackEventInfoList = null;
	}

	private static void LoadXML()
	{
		if (_trackEventInfoList == null)
			_trackEventInfoList = XmlManager.LoadXML("TrackEventInfoList", typeof(TrackEventInfoList)) as TrackEventInfoList;
	}

	/// <summary>
	/// The milestones of the event type in table order; empty when it has none.
	/// </summary>
	public static List<TrackEventInfo> GetTrackEventInfoByType(TrackingEventType _type)
	{
		LoadXML();
		return _trackEventInfoList._itemList.FindAll(x => x._type == (int)_type);
	}
}
