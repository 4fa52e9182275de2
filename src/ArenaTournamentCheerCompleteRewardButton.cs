/*
 * A cheer reward claim button: a click sends a claim request, and the reply refreshes this button
 * and, when they are active, the cheer status and cheer result buttons.
 */
using UnityEngine;

public class ArenaTournamentCheerCompleteRewardButton : MonoBehaviour
{	
    public GameObject _objectIssue = null;

    public GameObject _objectCheerStatusButton = null;
    public GameObject _objectArenaCheerResultButton = null;

    //---------------------------------------------------
    public void OnClickGetReward()
    {
        // The request carries the Proceeding status; OnCompleteGetReward is its completion
        // callback.
        WebServerModule.instance.Request(new ArenaTournamentCheerRewardRequest((int)eCheerBettingStatus.Proceeding, null, OnCompleteGetReward));
	}
		    
    //---------------------------------------------------
    private void OnCompleteGetReward()
    {
        SetButton();

        // 콜백으로 각각 SetButton 호출
        if (_objectCheerStatusButton.activeInHierarchy == true)
        {
            _objectCheerStatusButton.SendMessage("SetButton");
        }

        if (_objectArenaCheerResultButton.activeInHierarchy == true)
        {
            _objectArenaCheerResultButton.SendMessage("SetIssue");
        }
    }

    //---------------------------------------------------
    private void SetButton()
    {
        // The issue marker and the button's enabled state both follow whether the manager reports
        // a completed cheer reward.
        bool _isComplete = ArenaTournamentManager.IsCheerCompleteGetReward();
        
        _objectIssue.SetActive(_isComplete);

        gameObject.SendMessage("SetButtonEnable", _isComplete);
    }
}
