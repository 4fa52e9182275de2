/*
 * Shows the top-scoring player for one castle stage. SetData, received by message, looks up that
 * stage's record and shows either the empty panel or the info panel. For a record it fills the
 * score, the leader character icon with the player name, and the deck icons. When the player's
 * info card reports IsSync, the leader icon and name are drawn only after a server request
 * returns. Awake must run before SetData, because it creates the leader icon that
 * SetLeaderCharIcon drives.
 */
using System.Collections.Generic;
using UnityEngine;

public class DevilCastleTopUserInfo : MonoBehaviour
{

    public GameObject _objectCardSimpleWindow;

    public GameObject _objectEmpty;
    public GameObject _objectTopUserInfo;

    public GameObject _objectScore;
    public Transform _transformIcon;

    public GameObject _objectUserName;


    public GameObject _objectScoreSort;
    public GameObject _objectNameSort;
    public GameObject[] _objectDeckCharIconList;

    GameObject _objectCharIcon;

    GamePlayerInfoCardBasic _gamePlayerInfoBasic;

    DevilCastleTopUserBasic _topUserBasic;

    public void OnClickUserInfo()
    {
        // Asks components on this same GameObject to open the player card for the owner index of
        // the record last loaded by SetData.
        gameObject.SendMessage("ShowPlayerInfoCard", _topUserBasic._ownerIndex);
    }

    void OnCharIconClick(SimpleBattleData _charData)
    {
        // Without an assigned popup window the icon click is ignored.
        if (_objectCardSimpleWindow == null)
        {
            return;
        }

        // Wraps the deck entry in BattleCharData, the form the popup's SetCharacterSimpleData
        // receives.
        BattleCharData _battleCharData = new BattleCharData(_charData);

        _objectCardSimpleWindow.SetActive(true);
        _objectCardSimpleWindow.SendMessage("SetCharacterSimpleData", _battleCharData);
    }

    void Awake()
    {
        // The leader icon is created once per instance and stays hidden until SetLeaderCharIcon
        // finds valid character data.
        _objectCharIcon = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon"));

        Transform _transform = _objectCharIcon.transform;

        // Parenting under the anchor and resetting the local transform makes the icon sit exactly
        // on _transformIcon.
        _transform.parent = _transformIcon;
        _transform.localPosition = Vector3.zero;
        _transform.localScale = Vector3.one;
        _transform.localRotation = Quaternion.identity;
        _objectCharIcon.SetActive(false);
    }

    void SetData(int _stage)
    {
        DevilCastleTopUserBasic _basic = DevilCastleManager.GetCastleTopUserBasic(_stage);

        // Both panels are hidden first, so after the call only the one matching the lookup result
        // is visible.
        _objectEmpty.SetActive(false);
        _objectTopUserInfo.SetActive(false);

        // For a stage with no record only the empty panel shows, and _topUserBasic keeps the
        // previously loaded record.
        if (_basic == null)
        {
            _objectEmpty.SetActive(true);
            return;
        }

        _topUserBasic = _basic;

        _objectTopUserInfo.SetActive(true);

        SetScore();
        SetUserInfo(_topUserBasic._ownerIndex);
        SetDeckCharIcon();
    }

    void SetScore()
    {
        _objectScore.SendMessage("SetText", _topUserBasic._clearScore.ToString());
        // The score text changes width, so the sort object is asked to lay its children out again.
        _objectScoreSort.SendMessage("Sort");
    }

    void SetUserInfo(uint _ownerIndex)
    {
        _gamePlayerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_ownerIndex);

        // When IsSync reports true, the player's data is fetched first and
        // OnCompleteUserDataResuest draws the icon and name; otherwise they are drawn at once from
        // the cached card.
        if (_gamePlayerInfoBasic.IsSync())
        {
            WebServerModule.instance.Request(new OtherUserDataRequest(_ownerIndex, OnCompleteUserDataResuest));
            return;
        }

        SetLeaderCharIcon();
    }

    void SetUserName()
    {
        if (_gamePlayerInfoBasic == null)
        {
            return;
        }
            _objectUserName.SendMessage("SetText", _gamePlayerInfoBasic.GetPlayerName());
        }

    void SetLeaderCharIcon()
    {
       
       SimpleBattleData _simpleBattleData=_gamePlayerInfoBasic.GetLeaderCharData();
       CharBasic _charBasic = _simpleBattleData.GetCharBasic();
       // A leader code without character data hides the icon and logs the code, but the user name
       // is still set below.
       if (_charBasic != null)
       {
          _objectCharIcon.SetActive(true);
          _objectCharIcon.SendMessage("OnColliderEnabled", false);
          // The costume code selects which design's icon image is shown.
          _objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName);
          _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
          _objectCharIcon.SendMessage("SetStar", _charBasic);
          _objectCharIcon.SendMessage("SetFrame", _simpleBattleData._magicValue1);
          _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_simpleBattleData._level, _charBasic._growthInfo._maxLevel));
       }
       else
       {
          _objectCharIcon.SetActive(false);
           GameUtil.Log("_charBasic is null : Code : " + _gamePlayerInfoBasic.GetLeaderCharData()._code);
       }
       SetUserName();
    }

    void SetDeckCharIcon()
    {
        List<SimpleBattleData> _deckList = _topUserBasic.GetDeckList();

        // Every slot is reset, but only slots with a deck entry get a character: with 5 slots and
        // 3 entries, slots 3 and 4 stay blank.
        for (int i = 0; i < _objectDeckCharIconList.Length; i++)
        {
            _objectDeckCharIconList[i].SendMessage("InitButton");

            if (_deckList.Count > i)
            {
                _objectDeckCharIconList[i].SendMessage("SetCharIcon", _deckList[i]);
            }
        }
    }

    #region Response

    /// <summary>
    /// Server callback for the player data request; it draws the leader icon and name from the now
    /// refreshed card.
    /// </summary>
    void OnCompleteUserDataResuest()
   {
       SetLeaderCharIcon();
   }

    #endregion

}
