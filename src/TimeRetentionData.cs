/// <summary>
/// Holds the TimeRetentionBasicList table, loading it from XML on the first read of Data;
/// ReGameInit drops it so the next read loads it again.
/// </summary>
public static class TimeRetentionData
{
	private static TimeRetentionBasicList _timeRetentionBasicList = null;

	public static void ReGameInit()
	{
		_timeRetentionBasicList = null;
	}

	/// <summary>
	/// Loaded once on first use.
	/// </summary>
	public static TimeRetentionBasicList Data
	{
		get
		{
			if (_timeRetentionBasicList == null)
				_timeRetentionBasicList = XmlManager.LoadXML("TimeRetentionBasicList", typeof(TimeRetentionBasicList)) as TimeRetentionBasicList;

			return _timeRetentionBasicList;
		}
	}
}
