/*
 * Fills one row of the week info popup with a week-boost entry's title, reward icon and banner.
 * WeekMissionInfoPopup sends the entry to SetItem by name.
 */
using UnityEngine;

public class WeekMissionInfoPopupItem : MonoBehaviour 
{
	public GameObject _objectTitle;
	public GameObject _objectRewardIcon;
	public GameObject _objectBackground;
	//----------------------------------------------------------------
	private void SetItem(WeekBoostDataBasic _weekBoostDataBasic)
	{
		// A null entry is logged, and the row keeps its previous text and sprites.
		if(_weekBoostDataBasic == null) { GameUtil.Log("_missionMileageDataBasic is null"); return; }
		
		_objectTitle.SendMessage("SetText", _weekBoostDataBasic._titleText);
		_objectRewardIcon.SendMessage("ChangeSpriteByPath", _weekBoostDataBasic._dailyIconPath);
		_objectBackground.SendMessage("ChangeSpriteByPath", _weekBoostDataBasic._dailybannerImagePath);
	}
}
