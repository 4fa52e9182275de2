/*
 * Carries one day's display state for the week reward strip and applies it to a slot object.
 * WeekMissionRewardInfoList builds WeekMissionInfo values and sends them to SetItem by name.
 * SetItem does not read _happenDay.
 */
using UnityEngine;

public struct WeekMissionInfo
{
	public int _happenDay;
	public bool _isFocus;
	public bool _isDisable;
	public string _iconName;

	//------------------------------------
	public WeekMissionInfo(int _happenDay, bool _isFocus, bool _isDisable, string _iconName)
	{
		this._happenDay		= _happenDay;
		this._isFocus		= _isFocus;
		this._isDisable		= _isDisable;
		this._iconName		= _iconName;
	}
}

public class WeekMissionInfoItem : MonoBehaviour 
{
	public GameObject _objectFocus;
	public GameObject _objectDisable;
	public GameObject _objectRewardIcon;

	
	//---------------------------------------------------
	private void SetItem(WeekMissionInfo _info)
	{
		// From WeekMissionRewardInfoList exactly one of these two overlays is on, because focus
		// means the entry's day equals today and disable means it is any other day.
		_objectFocus.SetActive(_info._isFocus);
		_objectDisable.SetActive(_info._isDisable);
		_objectRewardIcon.SendMessage("ChangeSpriteByPath", _info._iconName);
	}
}
