using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root of the TimeRetentionBasicList XML table: the daily roulette count and its reward slots.
/// </summary>
public class TimeRetentionBasicList
{
	public int _dailyChargeCount;

	[XmlElement(Type = typeof(TimeRetentionRewardBasic))]
	public List<TimeRetentionRewardBasic> _itemList = null;

	/// <summary>
	/// Null for a slot the table doesn't hold.
	/// </summary>
	public TimeRetentionRewardBasic GetRewardBasicByIndex(int _index)
	{
		return _itemList.Find(x => x._index == _index);
	}
}
