/*
 * Drives a scrolling list of duel battle records for either the season duel mode or the new-star
 * duel mode, and BattlePlayManager decides the mode at each step. Awake builds a fixed pool of
 * eight row objects under the wrap content and gives each row this object as its click target.
 * SelectHistroyType picks attack or defence records. The sort step copies them newest-first into
 * the shown list and, for defence only, splits off records newer than the manager's last update
 * index. A coroutine then slides those new records onto the top one by one. Row clicks come back
 * through OnSelectItemDuel or OnSelectItemNewStarDuel, which may fetch deck data from the server
 * before the deck window opens.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DuelHistoryGrid : MonoBehaviour
{
    /// <summary>
    /// Deck window opened when a record is picked; if it is unassigned, a pick does nothing after
    /// any server request.
    /// </summary>
    public GameObject _objectHistoryDeckWindow;
    public GameObject _objectPanel;
    /// <summary>
    /// Shown only when the chosen source list has no records.
    /// </summary>
    public GameObject _objectEmpty;

    private UIWrapContent _uiWrapContent;
    /// <summary>
    /// Record last picked in season mode; the request completion callback reads it, and OnDisable
    /// clears it.
    /// </summary>
    private DuelHistoryBasic _selectDuelHistory;
    private NewStarDuelHistoryBasic _selectNewStarDuelHistory;

    /// <summary>
    /// Attack or defence; only DEFENCE_MY_TEAM splits records into a shown list and a new list.
    /// </summary>
    private DuelHistoryContaionType _containType;
    /// <summary>
    /// Seconds between each new record sliding into the list.
    /// </summary>
    public float _insertDelay = 0.2f;

    /// <summary>
    /// Records currently handed to rows, with index 0 at the top; the matching New list holds
    /// defence records not yet merged in.
    /// </summary>
    private List<DuelHistoryBasic> _duelItemSortList = new List<DuelHistoryBasic>();
    private List<DuelHistoryBasic> _duelItemNewList = new List<DuelHistoryBasic>();

    private List<NewStarDuelHistoryBasic> _newStarDuelItemSortList = new List<NewStarDuelHistoryBasic>();
    private List<NewStarDuelHistoryBasic> _newStarDuelItemNewList = new List<NewStarDuelHistoryBasic>();

    /// <summary>
    /// Size of the row pool, and also the smallest range the wrap content is given, so a short list
    /// still keeps every pooled row placed.
    /// </summary>
    private int _maxGridItem = 8;

    //-----------------------------------------------------------------------
	//	Desc : 초기화
	//-----------------------------------------------------------------------
    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();

        Transform thisTransform = gameObject.transform;
        // Rows are pooled: the same eight objects are reused and refilled through onInitializeItem
        // as the list scrolls, however many records exist.
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject createGameObject = Instantiate(Resources.Load("Prefabs/DuelGUI/DuelGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform createTransform = createGameObject.transform;

            createTransform.parent = thisTransform;
            createTransform.localScale = Vector3.one;
            createTransform.localPosition = Vector3.zero;

            // Each row keeps this object so that its review click can send OnSelectItemDuel or
            // OnSelectItemNewStarDuel back here.
            createGameObject.SendMessage("SetEventTrigger", gameObject);
        }
    }

    //-----------------------------------------------------------------------
	//	Desc : Hide 초기화
	//-----------------------------------------------------------------------
    private void OnDisable()
    {
        _selectDuelHistory = null;
        _selectNewStarDuelHistory = null;
        // Stopping the insert coroutine here keeps a half-finished slide-in from running on,
        // against lists that the next sort call clears and refills.
        StopAllCoroutines();
    }
    
    //-----------------------------------------------------------------------
	//	Desc : 히스토리 타입별 셋팅
	//-----------------------------------------------------------------------
    private void SelectHistroyType(DuelHistoryContaionType _type)
    {
        // Stops any running insert so it cannot interleave with the rebuild below; the mode check
        // then picks which pair of lists to fill.
        StopAllCoroutines();
        _containType = _type;

        if (BattlePlayManager.IsDuelBattleMainMode())
            SetDuelList();

        else if (BattlePlayManager.IsNewStarDuelMainMode())
            SetNewStarDuelList();
    }

    //-----------------------------------------------------------------------
	//	Desc : 리스트 셋팅 - 시즌전
	//-----------------------------------------------------------------------
    private void SetDuelList()
    {
        SortDuelList();
        // Sorting runs first, so minIndex and the row callback are already set when the rows are
        // reset to the top.
        StartPosition(0);

        // The slide-in starts only when defence records newer than the last update index exist.
        if (_duelItemNewList.Count > 0)
            StartCoroutine("DuelNewHistoryInsertProcess");
    }

    //-----------------------------------------------------------------------
	//	Desc : 리스트 셋팅 - 뉴스타
	//-----------------------------------------------------------------------
    private void SetNewStarDuelList()
    {
        SortNewStarDuelList();
        StartPosition(0);

        if (_newStarDuelItemNewList.Count > 0)
            StartCoroutine("NewStarDuelNewHistoryInsertProcess");
    }

    //-----------------------------------------------------------------------
	//	Desc : 그리드 초기 포지셔닝
	//-----------------------------------------------------------------------
    private void StartPosition(int _position)
    {
        // The scroll offset is _position rows times itemSize; every caller passes 0, so the panel
        // goes back to the top.
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)        
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }                
    }

    //-----------------------------------------------------------------------
	//	Desc : 그리드 아이템 초기화 - 시즌전
	//-----------------------------------------------------------------------
    private void OnInitializeItemDuel(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Ignores row refreshes while this grid is hidden.
        if (gameObject.activeInHierarchy == false)
            return;

        int itemMaxCount = _duelItemSortList.Count;
        // With maxIndex 0 and a negative minIndex, real indices run from 0 downward, so the
        // absolute value is the list position: real index -3 shows _duelItemSortList[3].
        int absIndex = Mathf.Abs(_realIndex);
        if (absIndex < itemMaxCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetDuelHistory", _duelItemSortList[absIndex]);
        }    
        else
        {
            // Pool rows past the end of the list are hidden, for example rows 3 to 7 when three
            // records exist.
            _objectGrid.SetActive(false);
        }
    }

    //-----------------------------------------------------------------------
	//	Desc : 그리드 아이템 초기화 - 뉴스타
	//-----------------------------------------------------------------------
    private void OnInitializeItemNewStarDuel(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
            return;

        int itemMaxCount = _newStarDuelItemSortList.Count;
        int absIndex = Mathf.Abs(_realIndex);
        if (absIndex < itemMaxCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetNewStarDuelHistory", _newStarDuelItemSortList[absIndex]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }

    //-----------------------------------------------------------------------
	//	Desc : 리스트 아이템 정렬 - 시즌전
	//-----------------------------------------------------------------------
    private void SortDuelList()
    {
        _objectEmpty.SetActive(false);

        _duelItemSortList.Clear();
        _duelItemNewList.Clear();

        List<DuelHistoryBasic> sourceList = null;

        if (_containType == DuelHistoryContaionType.DEFENCE_MY_TEAM)
            sourceList = DuelHistoryManager.GetDefenceHistoryList();
        else
            sourceList = DuelHistoryManager.GetAttackHistoryList();

        if (sourceList.Count == 0)
            _objectEmpty.SetActive(true);

        int count = sourceList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (_containType == DuelHistoryContaionType.DEFENCE_MY_TEAM)
            {
                // A defence record whose battle index is above the last update index is new. State
                // 1 asks the row to play its slide-in and show the New badge; state 0 shows a
                // plain row.
                if (sourceList[i].GetBattleIndex() <= DuelHistoryManager.GetLastUpdateBattleIndex())
                {
                    sourceList[i].SetUIState(0);
                    // Inserting at 0 reverses the source order. Example: source [A, B, C, D],
                    // where C and D are new, gives shown [B, A] and new [D, C]; the insert
                    // coroutine later makes [D, C, B, A].
                    _duelItemSortList.Insert(0, sourceList[i]);
                }
                else
                {
                    sourceList[i].SetUIState(1);
                    _duelItemNewList.Insert(0, sourceList[i]);
                }
            }
            else
            {
                // Attack records are never marked new.
                sourceList[i].SetUIState(0);
                _duelItemSortList.Insert(0, sourceList[i]);
            } 
        }
        AllUpdateGridItem();
    }

    //-----------------------------------------------------------------------
	//	Desc : 리스트 아이템 정렬 - 뉴스타
	//-----------------------------------------------------------------------
    private void SortNewStarDuelList()
    {
        _objectEmpty.SetActive(false);

        _newStarDuelItemSortList.Clear();
        _newStarDuelItemNewList.Clear();

        List<NewStarDuelHistoryBasic> sourceList = null;
        if (_containType == DuelHistoryContaionType.DEFENCE_MY_TEAM)
            sourceList = NewStarDuelHistoryManager.GetDefenceHistoryList();
        else
            sourceList = NewStarDuelHistoryManager.GetAttackHistoryList();

        if (sourceList.Count == 0)
            _objectEmpty.SetActive(true);

        int count = sourceList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (_containType == DuelHistoryContaionType.DEFENCE_MY_TEAM)
            {
                // Same split as SortDuelList, using the new-star manager's last update index.
                if (sourceList[i].GetBattleIndex() <= NewStarDuelHistoryManager.GetLastUpdateBattleIndex())
                {
                    sourceList[i].SetUIState(0);
                    _newStarDuelItemSortList.Insert(0, sourceList[i]);
                }
                else
                {
                    sourceList[i].SetUIState(1);
                    _newStarDuelItemNewList.Insert(0, sourceList[i]);
                }
            }
            else
            {
                sourceList[i].SetUIState(0);
                _newStarDuelItemSortList.Insert(0, sourceList[i]);
            }
        }
        AllUpdateGridItem();
    }

    //-----------------------------------------------------------------------
	//	Desc : 그리드 전체 업데이트
	//-----------------------------------------------------------------------
    private void AllUpdateGridItem()
    {
        if (BattlePlayManager.IsDuelBattleMainMode())
        {
            // The index range is minIndex to 0 and is at least eight rows long. Example: 3 records
            // give minIndex -7 and 20 records give -19, so realIndex covers every record and the
            // extra rows are hidden.
            _uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _duelItemSortList.Count) - 1);
            // Swapping the callback is how the same pooled rows switch between season records and
            // new-star records.
            _uiWrapContent.onInitializeItem = OnInitializeItemDuel;
        }
        else if (BattlePlayManager.IsNewStarDuelMainMode())
        {
            _uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _newStarDuelItemSortList.Count) - 1);
            _uiWrapContent.onInitializeItem = OnInitializeItemNewStarDuel;
        }

        _uiWrapContent.maxIndex = 0;
    }
    
    //-----------------------------------------------------------------------
	//	Desc : 아이템 클릭 - 시즌전
	//-----------------------------------------------------------------------
    private void OnSelectItemDuel(DuelHistoryBasic _basic)
    {
        // Records with battle index 0 open nothing.
        if (_basic.GetBattleIndex() == 0)
            return;

        _selectDuelHistory = _basic;
        // When the record needs deck data from the DB, request type 1 marks season duel (new-star
        // sends 2) and the window opens from the completion callback; otherwise the window opens
        // at once.
        if (_selectDuelHistory.IsDBDeckRequest())
        {
            WebServerModule.instance.Request(new BattleHistoryRequest(_selectDuelHistory.GetBattleIndex(), 1, OnCompleteDuelHistroyRequest));
        }
        else
            OnCompleteDuelHistroyRequest();
    }

    //-----------------------------------------------------------------------
	//	Desc : 아이템 클릭 - 뉴스타
	//-----------------------------------------------------------------------
    private void OnSelectItemNewStarDuel(NewStarDuelHistoryBasic _basic)
    {
        if (_basic.GetBattleIndex() == 0)
            return;

        _selectNewStarDuelHistory = _basic;
        if (_selectNewStarDuelHistory.IsDBDeckRequest())
        {
            WebServerModule.instance.Request(new BattleHistoryRequest(_selectNewStarDuelHistory.GetBattleIndex(), 2, OnCompleteNewStarDuelHistroyRequest));
        }
        else
            OnCompleteNewStarDuelHistroyRequest();
    }
    
    //-----------------------------------------------------------------------
	//	Desc : 히스토리 전투 덱 정보 요청 완료
	//-----------------------------------------------------------------------
    private void OnCompleteDuelHistroyRequest()
    {
        if (_objectHistoryDeckWindow == null)
            return;

        // A deleted deck shows a message box with local text 2380 instead of the window.
        if (_selectDuelHistory.IsDBDeckDelete())
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2380), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }

        _objectHistoryDeckWindow.SetActive(true);
        _objectHistoryDeckWindow.SendMessage("SetOwnerDuelHistroyDeck", _selectDuelHistory);        
    }

    //-----------------------------------------------------------------------
	//	Desc : 히스토리 전투 덱 정보 요청 완료
	//-----------------------------------------------------------------------
    private void OnCompleteNewStarDuelHistroyRequest()
    {
        if (_objectHistoryDeckWindow == null)
            return;

        if (_selectNewStarDuelHistory.IsDBDeckDelete())
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2380), null,
                                                                        MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }

        _objectHistoryDeckWindow.SetActive(true);
        _objectHistoryDeckWindow.SendMessage("SetOwnerNewStarDuelHistroyDeck", _selectNewStarDuelHistory);
    }

    #region 새로운 소식 삽입

    /// <summary>
    /// Moves each new record onto the top in order: record i goes to position i, so the new block
    /// keeps the order the sort gave it. Each insert waits _insertDelay, then widens minIndex and
    /// refreshes every row, so the newly reachable row receives its record and a state 1 row plays
    /// its slide-in.
    /// </summary>
    IEnumerator DuelNewHistoryInsertProcess()
    {
        int max = _duelItemNewList.Count;
        for (int i = 0; i < max; ++i)
        {
            _duelItemSortList.Insert(i, _duelItemNewList[i]);

            yield return new WaitForSeconds(_insertDelay);

            AllUpdateGridItem();
            _uiWrapContent.UpdateAllItem();
        }
        // Cleared only after the last insert; if the coroutine is stopped early, the next sort
        // clears the list instead.
        _duelItemNewList.Clear();
    }

    /// <summary>
    /// New-star counterpart of DuelNewHistoryInsertProcess, with the same order and timing.
    /// </summary>
    IEnumerator NewStarDuelNewHistoryInsertProcess()
    {
        int max = _newStarDuelItemNewList.Count;
        for (int i = 0; i < max; ++i)
        {
            _newStarDuelItemSortList.Insert(i, _newStarDuelItemNewList[i]);

            yield return new WaitForSeconds(_insertDelay);

            AllUpdateGridItem();
            _uiWrapContent.UpdateAllItem();
        }

        _newStarDuelItemNewList.Clear();
    }

    #endregion


}
