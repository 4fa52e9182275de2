/*
 * Shows the player's ranking group as a scrolling list that reuses eight pooled rows through
 * NGUI's UIWrapContent. Initialize, sent by the lobby window, sets the group header and requests
 * the group ranking. Its callback sizes the wrap range to the list, scrolls so the player's own
 * rank is in view, and requests player details for up to 30 entries on either side. As rows scroll
 * into view, OnInitializeItem fills them and shifts that request window by 30 when a shown rank
 * comes within 20 of its centre's edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldBossMyGroupRankingList : MonoBehaviour
{
    /// <summary>
    /// Half-width of the player info window around _playerInfoRequestIndex, the margin that
    /// triggers a shift, and the cap on that index.
    /// </summary>
    const int REQUEST_INFO_VALUE = 30;
    const int REQUEST_SUB_VALUE = 10;
    const int MAX_RANKING = 1000;

    public GameObject _objectGroupIcon;
    public GameObject _objectGroupNumber;
    public GameObject _objectPanel;

    /// <summary>
    /// Number of pooled rows. StartPosition also uses it to place the player's row and to correct
    /// the end position.
    /// </summary>
    int _maxGridItem = 8;

    int _playerInfoRequestIndex = 0;
    /// <summary>
    /// Set once a player info request completes. OnInitializeItem shifts the request window only
    /// after that, so no paging happens if no request was ever sent.
    /// </summary>
    bool _isCompleteUserInfoRequest;

    private UIPanel _uiPanel;
    private UIWrapContent _uiWrapContent;
    List<GameObject> _itemList = new List<GameObject>();
    List<WorldBossRankingData> _rankingDataList;
    List<uint> _playerInfoRequestList = new List<uint>();

    #region MonoBehaviour Method

    void Awake()
    {
        _uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(this.gameObject);
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _transformParent = transform;

        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject _objectRankingGridItem = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossMyGroupRankingGridItem", typeof(GameObject))
                as GameObject, Vector3.zero, Quaternion.identity);

            Transform _transformTemp = _objectRankingGridItem.transform;

            _transformTemp.parent = _transformParent;
            _transformTemp.localScale = Vector3.one;
            _transformTemp.localPosition = Vector3.zero;

            // Rows start inactive; OnInitializeItem activates them only for indexes inside the
            // ranking list.
            _objectRankingGridItem.SendMessage("SetOwner", this.gameObject);
            _objectRankingGridItem.SetActive(false);
            _itemList.Add(_objectRankingGridItem);
        }
    }

    #endregion

    void Initialize()
    {
        _isCompleteUserInfoRequest = false;

        SetRank();

        WebServerModule.instance.Request(new WorldBossGroupRankingRequest(WorldBossManager.UserInfo.CurrentGroup, new WebRequestBasic.RequestCompleteDelegate(OnCompleteRankingRequest),false));
    }

    void OnCompleteRankingRequest()
    {
        _rankingDataList = WorldBossManager.GetWorldBossRankingDataList();

        // UIWrapContent counts real indexes downward from 0 to -Count, so a row's ranking is the
        // absolute value of its real index. The extra index -Count falls outside the list, and its
        // row is hidden.
        _uiWrapContent.minIndex = -_rankingDataList.Count;
        _uiWrapContent.maxIndex = 0;

        // FindMyRanking returns a 1-based rank, or 0 when the player is not in the list, and the
        // info window is centred on it.
        int myPosition = FindMyRanking();
        _playerInfoRequestIndex = myPosition;

        StartPosition(myPosition);
    }

    int FindMyRanking()
    {
        uint _userIndex = UserDataManager.UserData.GetUserIndex();

        for (int i = 0, length = _rankingDataList.Count; i < length; i++)
        {
            if (_rankingDataList[i]._ownerIndex == _userIndex)
            {
                return i + 1;
            }
        }
        return 0;
    }

    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            if (_uiPanel == null)
            {
                _uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
            }

            float fSize;

            Vector2 _panelSize = _uiPanel.GetViewSize();
            fSize = _panelSize.y;

            float fwidthSize = _rankingDataList.Count * _uiWrapContent.itemSize;

            float _subPos = fwidthSize - fSize;

            // Ranks below 8 keep the list at the top; higher ranks scroll so the player is about
            // four rows down. With itemSize 100, rank 20, 50 entries and a 600 view height:
            // content 5000, overflow 4400, fpos (20 - 4) * 100 = 1600, and min(4400, 1600) = 1600.
            float fpos = _maxGridItem > _position ? 0.0f : Mathf.Max(0, _position - (int)(_maxGridItem * 0.5f)) * _uiWrapContent.itemSize;

            float fPosition = _subPos >= 0.0f ? Mathf.Min(_subPos, fpos) : Mathf.Max(_subPos, fpos);

            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", fPosition);


            // When the scroll was clamped to the end, the row offset is pulled back by the pool
            // height minus the view height. At rank 48 of 50 with the numbers above, fpos is 4400,
            // equal to the overflow, and becomes 4400 - (800 - 600) = 4200.
            if (fPosition == _subPos)
            {
                fPosition -= _maxGridItem * _uiWrapContent.itemSize - fSize;
            }
            fPosition = Mathf.Abs(fPosition);

            StartCoroutine("RepositionChildItem", fPosition);
        }

        RequestPlayerInfo();
    }

    IEnumerator RepositionChildItem(float _pos)
    {
        // Rows are placed one frame later, after the reset and panel messages. Each goes one
        // itemSize further down from the offset, and UpdateAllItem then refills them through
        // OnInitializeItem.
        yield return null;


        for (int i = 0, length = _itemList.Count; i < length; i++)
        {
            Transform _rankingItemTransform = _itemList[i].transform;

            _rankingItemTransform.localPosition = new Vector3(0, -(_pos + i * _uiWrapContent.itemSize), 0);
        }

        _uiWrapContent.UpdateAllItem();
    }

    void RequestPlayerInfo()
    {
        // Covers indexes from the centre minus 30 up to, but not including, the centre plus 30,
        // clamped to the list; centre 45 with 60 entries gives 15 to 59. Only entries whose IsSync
        // returns true are requested, and no request is sent if none qualify.
        int startIndex = Mathf.Max(0, _playerInfoRequestIndex - (int)(REQUEST_INFO_VALUE));
        int endIndex = Mathf.Min(_rankingDataList.Count, _playerInfoRequestIndex + (int)(REQUEST_INFO_VALUE));

        _playerInfoRequestList.Clear();

        for (int i = startIndex, endR = endIndex; i < endR; i++)
        {
            if (_rankingDataList[i].IsSync())
            {
                _playerInfoRequestList.Add(_rankingDataList[i]._ownerIndex);
            }
        }

        if (_playerInfoRequestList.Count > 0)
        {
            WebServerModule.instance.Request(new OtherUserSimpleDataRequest(_playerInfoRequestList, new WebRequestBasic.RequestCompleteDelegate(OnCompleteRequestPlayerInfo)));
        }
    }

    void OnCompleteRequestPlayerInfo()
    {
        _isCompleteUserInfoRequest = true;
        _uiWrapContent.UpdateAllItem();
    }

    void SetRank()
    {
        int _bossRankingGroup = WorldBossManager.UserInfo.CurrentGroup;
        WorldBossGroupRewardBasic _worldBossGroupRewardBasic = WorldBossData.GetWorldBossGroupRewardBasic(_bossRankingGroup);

        if (_worldBossGroupRewardBasic == null)
        {
            return;
        }

        _objectGroupNumber.SendMessage("SetText", WorldBossData.GetWorldBossGroupText(_bossRankingGroup));
        _objectGroupIcon.SendMessage("ChangeSpriteByPath", _worldBossGroupRewardBasic._groupIconPath);

    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Wrap callbacks are ignored while the list is inactive.
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        int ranking = Mathf.Abs(_realIndex);
        int rankingDataListCount = _rankingDataList == null ? 0 : _rankingDataList.Count;

        if (ranking < rankingDataListCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetRank", ranking + 1);
            _objectGrid.SendMessage("SetData", _rankingDataList[ranking]);
            _objectGrid.SendMessage("SetFocus", _rankingDataList[ranking]._ownerIndex == UserDataManager.UserData.GetUserIndex());
            _objectGrid.SendMessage("SetFinish", _rankingDataList[ranking]._ownerIndex == WorldBossManager.BossInfo.FinishOwnerIndex);
        }
        else
        {
            _objectGrid.SetActive(false);
        }

        if (_isCompleteUserInfoRequest)
        {
            // With centre 50, the window shifts down when a shown rank drops below 30 and up when
            // it passes 70. A downward shift stops at 0 and an upward one at MAX_RANKING.
            if (ranking < (_playerInfoRequestIndex - REQUEST_INFO_VALUE) + REQUEST_SUB_VALUE)
            {
                _playerInfoRequestIndex = Mathf.Max(0, _playerInfoRequestIndex - REQUEST_INFO_VALUE);
                RequestPlayerInfo();
            }
            else if (ranking > (_playerInfoRequestIndex + REQUEST_INFO_VALUE) - REQUEST_SUB_VALUE)
            {
                _playerInfoRequestIndex = Mathf.Min(MAX_RANKING, _playerInfoRequestIndex + REQUEST_INFO_VALUE);
                RequestPlayerInfo();
            }
        }
    }

    void OpenUserInfo(uint _ownerIndex)
    {
        // The player's own row opens their own card, and any other row opens that player's card,
        // both through messages to this GameObject's components.
        if (_ownerIndex == UserDataManager.UserData.GetUserIndex())
        {
            gameObject.SendMessage("OpenMyInfoCard");
        }
        else
        {
            gameObject.SendMessage("ShowPlayerInfoCard", _ownerIndex);
        }
    }
}
