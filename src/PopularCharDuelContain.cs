/*
 * Shows a popular-character ranking list for one tab and loads its data when the tab has none yet.
 * On enable, data already held for the tab is shown at once. Otherwise one request per week value
 * goes out, starting at PCWT_CURRENT, and each reply sends the next until the tab's maximum week
 * is done; then rankings are built and the list is filled. _isRequesting spans that whole chain so
 * reopening mid-chain does not start a second one. The sort type lives in PopularCharManager,
 * shared by the sort buttons and the item list.
 */
using UnityEngine;

public class PopularCharDuelContain : MonoBehaviour
{

    //================================================================================
    //  Variable
    //================================================================================
    public GameObject _objectItemList;
    public GameObject[] _objectSortButtons;
    public PopularCharTabType _tabType;
    private PopularCharWeekType _requestWeekType;
    /// <summary>
    /// Last week value to request; OnEnable sets it per tab before a load starts.
    /// </summary>
    private PopularCharWeekType _requestMaxWeekType = PopularCharWeekType.PCWT_BEFORE_2WEEK;
    private bool _isRequesting;
    //================================================================================
    //  Event
    //================================================================================
    private void OnEnable() {
        // Runs on every enable, before the check for existing data.
        PopularCharManager.InitTable(_tabType);

        SetSortButton();
        // A chain still running from an earlier open goes on, and fills the list at its last week.
        if (_isRequesting) {
            return;
        }
        if (PopularCharManager.IsData(_tabType)) {
            SetList();
        }
        else {
            {
                // 최대 데이터 요청 횟수 설정
                switch (_tabType) {
                    case PopularCharTabType.PCTT_DUEL:
                    case PopularCharTabType.PCTT_NEWSTAR_DUEL:
                        // Duel tabs request up to PCWT_BEFORE_2WEEK, world boss tabs up to
                        // PCWT_BEFORE_1WEEK.
                        _requestMaxWeekType = PopularCharWeekType.PCWT_BEFORE_2WEEK;
                        break;
                    case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
                    case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
                        _requestMaxWeekType = PopularCharWeekType.PCWT_BEFORE_1WEEK;
                        break;
                }
            }

            // The chain starts at the current week, and OnCompleteRequest steps forward from here.
            _requestWeekType = PopularCharWeekType.PCWT_CURRENT;
            _isRequesting = true;
            OnRequestPacket();
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        // The sort goes back to all. A week request still pending keeps its chain going, and the
        // next first-time load starts again from the current week.
        PopularCharManager.SortType = PopularCharSortType.PCST_ALL;
    }
    //================================================================================
    //  Function
    //================================================================================
    private void OnRequestPacket() {
        switch (_tabType) {
            case PopularCharTabType.PCTT_DUEL:
                WebServerModule.instance.Request(new DuelPopularCharRequest((int)_requestWeekType,
                                                                            OnCompleteRequest));
                break;
            case PopularCharTabType.PCTT_NEWSTAR_DUEL:
                WebServerModule.instance.Request(new NewStarDuelPopularCharRequest((int)_requestWeekType,
                                                                                    OnCompleteRequest));
                break;
            case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
            case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
                // Both world boss tabs use one request type, told apart by the boss type from
                // GetWorldBossType.
                WebServerModule.instance.Request(new WorldBossPopularCharRequest((int)GetWorldBossType(),
                                                                                 (int)_requestWeekType,
                                                                                 OnCompleteRequest));
                break;
        }
    }

    /// <summary>
    /// 완료되면 다시 자신을 불러서 최대치까지 없을 때까지 반복
    /// </summary>
    private void OnCompleteRequest() {
        // 다음 요청 설정
        _requestWeekType += 1;

        // 최대치까지 없을때 까지 반복
        if (_requestWeekType <= _requestMaxWeekType) {
            // Requests go out in enum order from PCWT_CURRENT; once the step passes the maximum,
            // the chain ends.
            OnRequestPacket();
        }
        else {
            // The ranking steps run once, after the last reply: collection rank, first-data check,
            // ranking, and then the list is filled.
            _isRequesting = false;
            PopularCharManager.SetCollectionRank(_tabType);
            PopularCharManager.CheckFirstData(_tabType);
            PopularCharManager.ProcessRanking(_tabType);

            SetList();
        }
    }

    private void SetList() {
        _objectItemList.SendMessage("Initialize", GameUtil.ParseInt((int)_tabType));
    }

    /// <summary>
    /// Indexes outside PCST_ALL..PCST_MAX - 1 and a repeat of the current type are ignored.
    /// Otherwise the shared sort type changes and the buttons and items refresh.
    /// </summary>
    private void OnClickSortTypeButton(int _index) {
        PopularCharSortType sortType = (PopularCharSortType) _index;
        GameUtil.Log("Current Type " + PopularCharManager.SortType + " OnClick Type : " + sortType);
        //check Sort Count Max
        if (sortType >= PopularCharSortType.PCST_MAX || sortType < PopularCharSortType.PCST_ALL) return;

        //Check current type
        if (PopularCharManager.SortType == sortType) return;

        PopularCharManager.SortType = sortType;

        SetSortButton();
        // Re-sorts through SetItemList; Initialize is not sent again.
        SetItemList();
    }

    private void SetItemList() {
        _objectItemList.SendMessage("SetItemList");
    }

    private void SetSortButton() {
        for (int i = 0, iMax = _objectSortButtons.Length; i < iMax; i++) {
            // Every button receives the same current sort type value.
            _objectSortButtons[i].SendMessage("SetSelectSortButton", (int) PopularCharManager.SortType);
        }
    }

    private WorldBossType GetWorldBossType() {
        switch (_tabType) {
            case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
                return WorldBossType.WBT_ATTACK;
            case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
                return WorldBossType.WBT_DEFENCE;
            default:
                // Other tabs get WBT_MAX; OnRequestPacket asks for a boss type only for the two
                // world boss tabs.
                return WorldBossType.WBT_MAX;
        }
    }

    /// <summary>
    /// These empty handlers receive tab messages sent to this object; with Unity's default
    /// SendMessage options, a message that finds no receiver logs an error.
    /// </summary>
    private void SelectWindow() {
        // Nothing
    }

    private void UnSelectWindow() {
        // Nothing
    }

    private void SelectTabIndex(int _index) {
        // Nothing
    }

    private void SelectLastTab() {
        // Nothing
    }

    private void CurrentSelectIndex(int _index) {
        // Nothing
    }
    //================================================================================
}
