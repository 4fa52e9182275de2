/*
 * When selected, sets the help text for the active duel mode and shows the reward grid in its
 * weekly mode; unselecting does nothing.
 */
using UnityEngine;

public class DuelWeekRewardContain : MonoBehaviour {
	public GameObject _objectGrid;
	public GameObject _objectHelpText;
	
	void SelectWindow () {
		
		if (BattlePlayManager.IsDuelBattleMainMode ()) {
			_objectHelpText.SendMessage ("SetText", LocalTextData.GetLocalText (2332));
		} else if (BattlePlayManager.IsNewStarDuelMainMode ()) {
			_objectHelpText.SendMessage ("SetText", LocalTextData.GetLocalText (2869));
		}
		
		_objectGrid.SetActive (true);
        _objectGrid.SendMessage ("SetDuelRewardGridInfoType", DuelRewardGridInfoType.DRGIT_WEEK);
	}
	
	void UnSelectWindow () {
		
	}
	
}
