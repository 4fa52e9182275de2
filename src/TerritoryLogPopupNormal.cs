/*
 * Fills a detail popup for one territory history record and shows either a revenge or a
 * non-revenge button. SetEventTrigger stores the object that opened the popup. SetHistoryBasic
 * writes the opponent ID, the object name and a result text chosen by the local player's side and
 * the winning team.
 */
using UnityEngine;

public class TerritoryLogPopupNormal : MonoBehaviour {

    public UILabel _labelID;
    public UILabel _labelTitle;
    public UILabel _labelResult;

    public GameObject _objectRevengeButton;
    public GameObject _objectNoneRevengeButton;

    private GameObject _objectEventTrigger;

    private bool _isApplicationQuit;

    private void OnApplicationQuit() {
        _isApplicationQuit = true;
    }

    /// <summary>
    /// On a normal close, asks the trigger to deselect the log item. It skips this during
    /// application quit, when LoadingManager.IsNotChangeLevel returns true, or when the trigger is
    /// missing or inactive. Afterwards it drops the trigger, so the deselect is sent at most once
    /// per SetEventTrigger.
    /// </summary>
    private void OnDisable() {
        if(_isApplicationQuit) {
            return;
        }

        if(LoadingManager.IsNotChangeLevel()) {
            return;
        }

        if(_objectEventTrigger != null && _objectEventTrigger.activeSelf) {
            _objectEventTrigger.SendMessage("UnSelectLogItem");
        }

        _objectEventTrigger = null;
    }


    private void SetEventTrigger(GameObject _eventTrigger) {
        _objectEventTrigger = _eventTrigger;
    }

    private void SetHistoryBasic(TerritoryHistoryBasic _basic) {
        TerritorialObjectBasic _objectBasic     = TerritorialData.GetObjectData(_basic.GetObjectIndex());
        // For an unknown object, nothing is updated and the buttons keep their last state.
        if(_objectBasic == null) {
            return;
        }

        // Revenge is offered only when the local player is not the blue side, blue did not win,
        // and the record allows revenge.
        bool _isPossibleRevenge     = false;

        if(_basic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex()) {
            if(_basic.GetWinTeam() == (int)ETerritoryWinTeam.ENUM_TEAM_RED) {
                _labelResult.text   = LocalTextData.GetLocalText(342);
            } else {
                _labelResult.text   = LocalTextData.GetLocalText(343);
            }
            _labelID.text   = _basic.GetRedID();
        } else {
            if(_basic.GetWinTeam() == (int)ETerritoryWinTeam.ENUM_TEAM_BLUE) {
                _labelResult.text   = LocalTextData.GetLocalText(344);
            } else {
                _isPossibleRevenge  = _basic.IsPossibleRevenge;
                _labelResult.text   = LocalTextData.GetLocalText(345);
            }
            _labelID.text   = _basic.GetBlueID();
        }

        _labelTitle.text    = _objectBasic._name;

        SetButton(_isPossibleRevenge);
    }

    private void SetButton(bool _isPossibleRevenge) {
        _objectRevengeButton.SetActive(_isPossibleRevenge);
        _objectNoneRevengeButton.SetActive(!_isPossibleRevenge);
    }



}
