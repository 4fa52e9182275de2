/*
 * Fills one reward slot of the daily mission strip. DailyMissionRewardInfoList builds a
 * DailyMissionRewardInfo for each entry and sends it to SetItem. SetItem then toggles the focus,
 * disabled and collected overlays, swaps the reward sprite and writes the order label.
 */
using UnityEngine;
using System;

/// <summary>
/// DailyMissionRewardInfoList builds these by comparing _index with the user's current order using
/// ==, &gt; and &lt;, so exactly one of the three flags is true.
/// </summary>
public struct DailyMissionRewardInfo
{
	public int _index;
	public bool _isFocus;
	public bool _isDisable;
	public bool _isGetReward;
	public string _iconName;

	public DailyMissionRewardInfo(int _index, bool _isFocus, bool _isDisable, bool _isGetReward, string _iconName)
	{
		this._index = _index;
		this._isFocus = _isFocus;
		this._isDisable = _isDisable;
		this._isGetReward = _isGetReward;
		this._iconName = _iconName;
	}
}

public class DailyMissionRewardInfoItem : MonoBehaviour
{
	public GameObject _objectFocus;
	public GameObject _objectDisable;
	public GameObject _objectOrderText;
	public GameObject _objectGetReward;
	public GameObject _objectRewardIcon;

	/// <summary>
	/// This method is private but is reached by SendMessage from DailyMissionRewardInfoList, and it
	/// reads all five object references without null checks.
	/// </summary>
	private void SetItem(DailyMissionRewardInfo _info)
	{
		_objectFocus.SetActive(_info._isFocus);
		_objectDisable.SetActive(_info._isDisable);
		_objectGetReward.SetActive(_info._isGetReward);

		_objectRewardIcon.SendMessage("ChangeSpriteByPath", _info._iconName);

		//String_Table.xlsx 2520. x 회차
		int rotationStart = MissionMileageData.GetRotationStart();
		// Indexes at or past the rotation start count from it, and earlier ones count from zero.
		// With a rotation start of 5, index 7 shows 3, index 5 shows 1 and index 2 shows 3.
		int order = rotationStart <= _info._index ? _info._index - rotationStart + 1 : _info._index + 1;
		_objectOrderText.SendMessage("SetText", LocalTextData.GetLocalText(2520).Replace("@", order.ToString()));
	}
}
