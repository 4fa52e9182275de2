/*
 * Renders one row of the territory battle log. The row shows the object name and icon, the result
 * from the local player's side, stars, the looted resource change, the opponent's ID and leader
 * icon, elapsed time and a revenge button state. The owning list calls SetEventTrigger once and
 * then SetLogGrid for each record shown. SetLogGrid runs SetBattleResult, which sets the opponent
 * icon and the revenge state, and then runs SetTime. Button clicks go back to the event trigger
 * along with the current record, so the trigger must be set before any SetLogGrid call or click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TerritoryLogGridItem : MonoBehaviour {
    
    /// <summary>
    /// SetTime compares elapsed seconds against these thresholds to pick the display unit.
    /// </summary>
    private static readonly int ONE_DAYS_SECONDS    = 86400;
    private static readonly int ONE_HOUR_SECONDS    = 3600;
    private static readonly int ONE_MINUTE_SECONDS  = 60;

    public GameObject _objectIconSprite;
    public GameObject _objectResourceCount;
    public GameObject _objectSortParent;
    public UILabel _labelTitle;
    public UILabel _labelResult;
    public UILabel _labelTimeStemp;
    public GameObject _objectResultStar;

    public UILabel _labelID;

    public GameObject _objectLeaderChar;

    public GameObject _objectRevengeClear;
    public GameObject _objectResourcesIcon;
    public UIButton _uibuttonRevenge;
    public GameObject _objectBackgroundNormal;

    public Color _colorSuccessTop;
    public Color _colorSuccessBottom;
    public Color _colorFailTop;
    public Color _colorFailBottom;

    public Vector3 _vItemIconScale;
    public Vector3 _vItemIconPosition;

    public Vector3 _vCharSimpleIconPos;
    public Vector3 _vCharSimpleIconScale;

    /// <summary>
    /// These objects are registered with the trigger's ignore list. Index 0 is the revenge button
    /// that SetRevengeButtonState shows, hides or enables.
    /// </summary>
    public List<GameObject> _objectButtonList               = new List<GameObject>();

    private GameObject _eventTrigger;

    private TerritoryHistoryBasic _historyBasic             = null;
    private GamePlayerInfoCardBasic _gamePlayerInfoBasic    = null;

    private RevengeButtonState _revengeButtonState          = RevengeButtonState.RBS_DISABLE;

    /// <summary>
    /// Player index of the opponent in this row. OnClickCharInfo uses it, and OnDisable resets it
    /// to 0.
    /// </summary>
    private uint _battleEnemyIndex;

    private bool _isRevengeClear;

    /// <summary>
    /// GetWinStar indexes this array directly. A value of 0 shows nothing, and 1 to 3 show that
    /// many stars.
    /// </summary>
    private string[] _stringWinStar                         = { string.Empty, "★", "★★", "★★★" };

    private void Awake() {
        // The leader icon is created here and replaces any value assigned in the inspector. It is
        // parented with the serialized position, scale and an identity rotation.
        _objectLeaderChar = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;

        Transform _charSimpleTransform  = _objectLeaderChar.transform;

        _charSimpleTransform.parent     = this.transform;
        _charSimpleTransform.localPosition  = _vCharSimpleIconPos;
        _charSimpleTransform.localScale     = _vCharSimpleIconScale;
        _charSimpleTransform.localRotation  = Quaternion.identity;
    }

    private void OnDisable() {
        // Clears the opponent index so that a reused row does not keep the previous record's
        // opponent.
        _battleEnemyIndex = 0;
    }

    private void SetEventTrigger(GameObject _go) {
        _eventTrigger = _go;
    }

    private void SetLogGrid(TerritoryHistoryBasic _basic) {
        // Hidden first so that a record without a valid reward icon leaves it off. SetResourceIcon
        // turns it back on.
        _objectResourcesIcon.SetActive(false);

        // Registers this row's buttons with the trigger's ignore list each time a record is set.
        _eventTrigger.SendMessage("AddIgnoreObjectList", _objectButtonList);

        _historyBasic = _basic;
        TerritorialObjectBasic _objectBasic  = TerritorialData.GetObjectData(_historyBasic.GetObjectIndex());
        // For an unknown object index, the record is still stored, but the labels, result and time
        // keep their previous values.
        if(_objectBasic == null) {
            return;
        }

        _labelTitle.text    = _objectBasic._name;

        SetBattleResult(_objectBasic);
        SetTime();
    }

    private void SetBattleResult(TerritorialObjectBasic _objectBasic) {
        // There are two views, chosen by whether the local player is the blue side of the record.
        // The ID and leader icon shown always belong to the other side.
        if(_historyBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex()) {
            // Blue side with a red win shows success colors, stars and a plus looted count.
            if(_historyBasic.GetWinTeam() == (int)ETerritoryWinTeam.ENUM_TEAM_RED) {
                _labelResult.gradientTop     = _colorSuccessTop;
                _labelResult.gradientBottom  = _colorSuccessBottom;
                _labelResult.text           = LocalTextData.GetLocalText(339);

                _objectResultStar.SetActive(true);
                _objectResultStar.SendMessage("SetText", _stringWinStar[_historyBasic.GetWinStar()]);
                _objectResultStar.SendMessage("SetTextTopGradation", _colorSuccessTop);
                _objectResultStar.SendMessage("SetTextBottomGradation", _colorSuccessBottom);

                SetResourceIcon(TerritorialData.GetBasicList()._rewardResourceCode);
                _objectResourceCount.SetActive(true);
                // A looted count of 120 shows +120 here, while the fail branch below shows -120.
                _objectResourceCount.SendMessage("SetText", string.Format("+{0}", _historyBasic.GetLootedCount()));
                _objectResourceCount.SendMessage("SetTextTopGradation", _colorSuccessTop);
                _objectResourceCount.SendMessage("SetTextBottomGradation", _colorSuccessBottom);

            } else {
                _labelResult.gradientTop     = _colorFailTop;
                _labelResult.gradientBottom  = _colorFailBottom;
                _labelResult.text           = LocalTextData.GetLocalText(341);

                _objectResultStar.SetActive(false);
                _objectResourceCount.SetActive(false);
                _objectResourcesIcon.SetActive(false);
            }
            _labelID.text = _historyBasic.GetRedID();
            SetCharIcon( _historyBasic.GetRedIndex() );

        } else {
            // Not the blue side: a blue win shows success colors with no stars or loot. Any other
            // result shows fail colors with stars and a minus looted count.
            if(_historyBasic.GetWinTeam() == (int)ETerritoryWinTeam.ENUM_TEAM_BLUE) {
                _labelResult.gradientTop     = _colorSuccessTop;
                _labelResult.gradientBottom  = _colorSuccessBottom;
                _labelResult.text           = LocalTextData.GetLocalText(340);

                _objectResultStar.SetActive(false);
                _objectResourceCount.SetActive(false);
                _objectResourcesIcon.SetActive(false);

            } else {
                _labelResult.gradientTop     = _colorFailTop;
                _labelResult.gradientBottom  = _colorFailBottom;
                _labelResult.text           = LocalTextData.GetLocalText(2034);

                _objectResultStar.SetActive(true);
                _objectResultStar.SendMessage("SetText", _stringWinStar[_historyBasic.GetWinStar()]);
                _objectResultStar.SendMessage("SetTextTopGradation", _colorFailTop);
                _objectResultStar.SendMessage("SetTextBottomGradation", _colorFailBottom);

                SetResourceIcon(TerritorialData.GetBasicList()._rewardResourceCode);
                _objectResourceCount.SetActive(true);
                _objectResourceCount.SendMessage("SetText", string.Format("-{0}", _historyBasic.GetLootedCount()));
                _objectResourceCount.SendMessage("SetTextTopGradation", _colorFailTop);
                _objectResourceCount.SendMessage("SetTextBottomGradation", _colorFailBottom);

            }

            _labelID.text = _historyBasic.GetBlueID();
            SetCharIcon(_historyBasic.GetBlueIndex());
        }

        // The icon change and Sort run for both branches, after all label and visibility changes
        // for this record.
        _objectIconSprite.SendMessage("ChangeSpriteByPath", _objectBasic._objectIconImagePath);
        _objectSortParent.SendMessage("Sort");

        SetRevengeCheck();

    }

    /// <summary>
    /// An unknown reward code leaves the icon hidden, as SetLogGrid left it.
    /// </summary>
    private void SetResourceIcon(int _rewardCode) {
        ResourcesBasic _rewardBasic = ResourcesData.GetResourcesBasicByCode(_rewardCode);
        if(_rewardBasic != null) {
            _objectResourcesIcon.SetActive(true);
            _objectResourcesIcon.transform.localPosition = _vItemIconPosition;
            _objectResourcesIcon.transform.localScale = _vItemIconScale;
            _objectResourcesIcon.SendMessage("ChangeSpriteByPath", _rewardBasic._imageSmallIcon);
            
        }

    }

    /// <summary>
    /// Stores the opponent index and chooses between a server request and showing the icon at once.
    /// OnComplteUserDataRequest reads _gamePlayerInfoBasic, so that field must be set here first.
    /// </summary>
    private void SetCharIcon(uint _userIndex) {
        _battleEnemyIndex = _userIndex;
        _gamePlayerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_battleEnemyIndex);
        // A synced card with index 0 stops here, and a synced card with a nonzero index is
        // requested again. An unsynced card is requested only when its leader has no char basic;
        // otherwise it is shown immediately.
        if(_gamePlayerInfoBasic.IsSync()) {
            if(_battleEnemyIndex == 0) {
                return;
            }
            WebServerModule.instance.Request(
                new OtherUserDataRequest(_battleEnemyIndex, new WebRequestBasic.RequestCompleteDelegate(OnComplteUserDataRequest))
            );
        } else if(_gamePlayerInfoBasic.GetLeaderCharData().GetCharBasic() == null) {
            WebServerModule.instance.Request(
                new OtherUserDataRequest(_battleEnemyIndex, new WebRequestBasic.RequestCompleteDelegate(OnComplteUserDataRequest))
            );
            return;
        } else {
            OnComplteUserDataRequest();
        }
    }

    /// <summary>
    /// Used both as the request callback and as the direct path. When the leader character is
    /// unknown, it hides the icon and logs the code.
    /// </summary>
    private void OnComplteUserDataRequest() {
        
        SimpleBattleData _simpleBattleData   = _gamePlayerInfoBasic.GetLeaderCharData();
        CharBasic _charBasic                 = _simpleBattleData.GetCharBasic();
        if(_charBasic == null) {
            _objectLeaderChar.SetActive(false);
            GameUtil.Log("_charBasic is null : Code : " + _gamePlayerInfoBasic.GetLeaderCharData()._code);
            return;
        }
        _objectLeaderChar.SetActive(true);
        _objectLeaderChar.SendMessage("OnColliderEnabled", false);
        // The icon image comes from the leader's design for its costume code.
        _objectLeaderChar.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName);
        _objectLeaderChar.SendMessage("SetCharType", _charBasic._type);
        _objectLeaderChar.SendMessage("SetStar", _charBasic);
        _objectLeaderChar.SendMessage("SetFrame", _simpleBattleData._magicValue1);
        _objectLeaderChar.SendMessage("SetLevelByData", new IconLevelData(_simpleBattleData._level, _charBasic._growthInfo._maxLevel));

    }
    
    /// <summary>
    /// Revenge is considered only when the local player is the red side. Any result other than a
    /// blue win gives a usable button, which becomes the cleared marker when the record no longer
    /// allows revenge. Every other case disables the button.
    /// </summary>
    private void SetRevengeCheck() {
        if(_historyBasic.GetRedIndex() == UserDataManager.UserData.GetUserIndex()) {

            if(_historyBasic.GetWinTeam() != (int)ETerritoryWinTeam.ENUM_TEAM_BLUE) {
                _isRevengeClear = true;
                _revengeButtonState = RevengeButtonState.RBS_NOMAL;
            } else {
                _isRevengeClear = false;
                _revengeButtonState = RevengeButtonState.RBS_DISABLE;
            }

            if(_isRevengeClear && !_historyBasic.IsPossibleRevenge) {
                _revengeButtonState = RevengeButtonState.RBS_CLEAR;
            }
        } else {
            _isRevengeClear = false;
            _revengeButtonState = RevengeButtonState.RBS_DISABLE;
        }
        SetRevengeButtonState();
    }

    private void SetRevengeButtonState() {
        // NOMAL and DISABLE both show button 0, enabled or disabled. CLEAR hides the button and
        // shows the cleared marker.
        switch(_revengeButtonState) {
            case RevengeButtonState.RBS_NOMAL:
                _objectRevengeClear.SetActive(false);
                _objectButtonList[0].SetActive(true);
                _objectButtonList[0].SendMessage("SetButtonEnable", true);
                break;
            case RevengeButtonState.RBS_DISABLE:
                _objectRevengeClear.SetActive(false);
                _objectButtonList[0].SetActive(true);
                _objectButtonList[0].SendMessage("SetButtonEnable", false);
                break;
            case RevengeButtonState.RBS_CLEAR:
                _objectRevengeClear.SetActive(true);
                _objectButtonList[0].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Shows elapsed time in the largest whole unit. 45 s shows text 1418 alone, 90 s shows 1
    /// followed by text 2010, 5400 s shows 1 followed by text 2011, and 200000 s shows 2 followed
    /// by text 2012.
    /// </summary>
    private void SetTime() {
        int _second             = (int)_historyBasic.GetLastSeconds();
        // TimeSpan splits the seconds into components, and each branch only uses the one that
        // holds the full count below the next threshold.
        TimeSpan _time          = new TimeSpan(0, 0, _second);
        string _tempString      = string.Empty;
        if(_second < ONE_MINUTE_SECONDS) {
            _tempString         = LocalTextData.GetLocalText(1418);
        } else if(_second < ONE_HOUR_SECONDS) {
            _tempString         = string.Format("{0}{1}", _time.Minutes, LocalTextData.GetLocalText(2010));
        } else if(_second < ONE_DAYS_SECONDS) {
            _tempString         = string.Format("{0}{1}", _time.Hours, LocalTextData.GetLocalText(2011));
        } else {
            _tempString         = string.Format("{0}{1}", _time.Days, LocalTextData.GetLocalText(2012));
        }
        _labelTimeStemp.text    = _tempString;
    }

    //< EventHandler
    public void OnClickRevenge() {
        // The record is sent before the action so the trigger knows which log entry the click
        // refers to.
        _eventTrigger.SendMessage("SetTerritoryHistoryBasic", _historyBasic);
        _eventTrigger.SendMessage("OnClickRevenge");
    }

    public void OnClickBattleReviw() {
        _eventTrigger.SendMessage("SetTerritoryHistoryBasic", _historyBasic);
        _eventTrigger.SendMessage("OnClickBattleReview");

    }
    public void OnClickCharInfo() {
        GameObject _infoWindowObject = null;
        // Both the finder singleton and a registered window are needed. If either is missing, the
        // click does nothing.
        if(FindObjectManager.instance != null) { _infoWindowObject =  FindObjectManager.instance.GetObject("PlayerInfoCardWindow"); }
        if(_infoWindowObject != null) {
            _infoWindowObject.SetActive(true);
            // Opens the info card for the opponent index stored by SetCharIcon.
            _infoWindowObject.SendMessage("SetPlayerInfoCardWindow", new PlayerInfoCardData(_battleEnemyIndex, 0, null));
        }

    }
    //> EventHandler
}
