/*
 * Picks the tutorial index for the question button, hides the button when there is none, and opens
 * the tutorial by itself during battle ready if the user has not seen it. Clicking opens it again.
 */
using UnityEngine;

public class BattleReadyExtendQuestionButton : MonoBehaviour {

	public GameObject _objectNewbiewTuto;
	
	int _tutorialIndex;

	void Awake() {
		SetQuestionButton();
	}

	void SetQuestionButton() {
		// Only campaign modes set an index, so in any other mode it stays 0 and the button hides
		// itself in Awake.
		if( BattlePlayManager.IsCampaignBattleModeAllSeason() ) {
			CampaignModeBattleBasic _campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
			_tutorialIndex = _campaignModeBattleBasic._tutorialIndex;
		}

		if( _tutorialIndex == 0 ) {
			this.gameObject.SetActive(false);
			return;
		}
		
		if( BattlePlayManager.GetBattlePlayStateType() != BattlePlayStateType.BPST_BATTLEREADY ) {
			return;
		}
		
		if(!UserDataManager.UserData._isTutorial(_tutorialIndex)) {
			_objectNewbiewTuto.SetActive(true);
			_objectNewbiewTuto.SendMessage("SetUpTutorial", _tutorialIndex);
		}
	}
	
	public void OnClickQuestion() {
		// 튜토 번호가 없다면
		if( _tutorialIndex == 0 ) {
			return;
		}
		
		_objectNewbiewTuto.SetActive(true);
		_objectNewbiewTuto.SendMessage("SetUpTutorial", _tutorialIndex);
	}
}
