/*
 * Reward groups hold lists of dictionary progress rewards; Init resolves each reward's display
 * text from its text code, and the two lookups find a group by _groupCode.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CharDictionaryReward
{
	public int			_progress;
	public int			_successCondition;
	public int			_successItemValue;
	public int			_type;
	public int			_code;
	public int			_count;
	public int			_textCode;
	public string		_text;

	public void SetLocalText()
	{
		_text = LocalTextData.GetLocalText(_textCode);
	}
}

public class CharDictionaryRewardBasic
{
	public int			_groupCode;

	[XmlElement(Type=typeof(CharDictionaryReward))]
	public List<CharDictionaryReward> _rewardList;

	public void SetLocalText()
	{
		int count = _rewardList.Count;
		for(int i=0;i<count;++i)
		{
			_rewardList[i].SetLocalText();
		}
	}
}

public class CharDictionaryRewardBasicList
{
	[XmlElement(Type=typeof(CharDictionaryRewardBasic))]
	public List<CharDictionaryRewardBasic> _itemList;

	/// <summary>
	/// Must run before _text is read, since it is the only step here that fills the text.
	/// </summary>
	public void Init()
	{
		int count = _itemList.Count;
		for(int i=0;i<count;++i)
		{
			_itemList[i].SetLocalText();
		}
	}

	public List<CharDictionaryReward> GetRewardList(int _groupCode)
	{
		int count = _itemList.Count;
		for(int i=0;i<count;++i)
		{
			// The first group with a matching code wins; an unknown code logs a warning and
			// returns null.
			if(_itemList[i]._groupCode == _groupCode)
			{
				return _itemList[i]._rewardList;
			}
		}

		GameUtil.LogWarning("CharDictionaryRewardBasicList GetRewardList Not Found GroupCode : " + _groupCode);
		return null;
	}

	public int GetTotalRewardCount(int _groupCode)
	{
		int count = _itemList.Count;
		for(int i=0;i<count;++i)
		{
			if(_itemList[i]._groupCode == _groupCode)
			{
				// Unlike GetRewardList, an unknown group returns 0 without logging.
				return _itemList[i]._rewardList.Count;
			}
		}

		return 0;
	}
}
