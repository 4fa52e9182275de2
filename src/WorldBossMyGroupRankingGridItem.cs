/*
 * Displays one row of the group ranking list: rank, player name, total score, leader character
 * icon, and markers for the local player and the finishing player. WorldBossMyGroupRankingList
 * creates the row and registers itself as owner through SetOwner. As the list scrolls, it fills
 * the row through SetRank, SetData, SetFocus and SetFinish.
 */
using UnityEngine;

public class WorldBossMyGroupRankingGridItem : MonoBehaviour
{
    public Transform _transformLeaderCharIcon;
    public GameObject _objectRank;
    public GameObject _objectUserName;
    public GameObject _objectScore;
    public GameObject _objectMyFocus;
    public GameObject _objectFinish;

    /// <summary>
    /// The list that created this row; clicks are forwarded to its OpenUserInfo.
    /// </summary>
    GameObject _objectOwner;
    GameObject _objectLeaderCharIcon;

    WorldBossRankingData _worldBossRankingData;
    GamePlayerInfoCardBasic _gamePlayerInfoCardBasic;

    #region Button Envet

    public void OnClickUserInfo()
    {
        // The click is forwarded only while the owner is set and active in the hierarchy.
        if (_objectOwner != null && _objectOwner.activeInHierarchy == true)
        {
            _objectOwner.SendMessage("OpenUserInfo", _worldBossRankingData._ownerIndex);
        }
    }

    #endregion


    //------------------------------------------------------------------------------------------------
    // MonoBehaviour Method

    void Awake()
    {
        // Each row creates its own icon once, parented under _transformLeaderCharIcon with local
        // position, scale and rotation reset so it sits on that anchor.
        _objectLeaderCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;

        Transform _transformParent = _objectLeaderCharIcon.transform;
        _transformParent.parent = _transformLeaderCharIcon;
        _transformParent.localPosition = Vector3.zero;
        _transformParent.localScale = Vector3.one;
        _transformParent.localRotation = Quaternion.identity;
    }

    void SetOwner(GameObject _objectOwner)
    {
        this._objectOwner = _objectOwner;
    }

    void SetData(WorldBossRankingData _rankingData)
    {
        // Null data is ignored, and the row keeps showing its previous data.
        if (_rankingData == null)
        {
            return;
        }

        _worldBossRankingData = _rankingData;

        _gamePlayerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_worldBossRankingData._ownerIndex);
        SetLeaderCharIcon();

        _objectUserName.SendMessage("SetText", " ");
        _objectUserName.SendMessage("SetText", _gamePlayerInfoCardBasic.GetPlayerName());

        // The "n0" format adds group separators and no decimals, so 1234567 shows as 1,234,567
        // under an English culture.
        _objectScore.SendMessage("SetText", _worldBossRankingData._totalPoint.ToString("n0"));
    }

    void SetRank(int _rank)
    {
        _objectRank.SendMessage("SetText", _rank.ToString());
    }

    void SetFocus(bool _isFocus)
    {
        _objectMyFocus.SetActive(_isFocus);
    }

    void SetFinish(bool _isFinish)
    {
        _objectFinish.SetActive(_isFinish);
    }

    void SetLeaderCharIcon()
    {
        SimpleBattleData _simpleBattleData = _gamePlayerInfoCardBasic.GetLeaderCharData();
        CharBasic charBasic = _simpleBattleData.GetCharBasic();

        // Without a character entry the icon is hidden. Otherwise the image path is chosen by the
        // costume code, the frame by _magicValue1, and the level display is turned off.
        if (charBasic == null)
        {
            _objectLeaderCharIcon.SetActive(false);
            return;
        }
        _objectLeaderCharIcon.SetActive(true);

        _objectLeaderCharIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName);
        _objectLeaderCharIcon.SendMessage("SetStar", charBasic);
        _objectLeaderCharIcon.SendMessage("SetCharType", charBasic._type);

        _objectLeaderCharIcon.SendMessage("SetFrame", _simpleBattleData._magicValue1);
        _objectLeaderCharIcon.SendMessage("DisableLevel");
    }
}
