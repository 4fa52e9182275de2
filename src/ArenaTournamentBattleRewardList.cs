/*
 * Drives a recycled scroll list of tournament reward rows: seven grid items are made once, and
 * UIWrapContent asks OnInitializeItem to fill them as they scroll into view. Initialize loads the
 * reward table and sets the index range; StartPosition then computes a scroll offset, and a
 * coroutine lays the items out one frame later before refreshing them all. Rows count from the
 * top, so each row number is turned into a reward index counted from the end of the table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaTournamentBattleRewardList : MonoBehaviour
{
    public GameObject _objectPanel = null;

    private int _maxMatchCount;	
    private int _maxRewardCount;
        
    private UIPanel _uiPanel = null;
    private UIWrapContent _uiWrapContent = null;

    private List<ArenaTournamentRewardBasic> _rewardBasicList = null;

    /// <summary>
    /// Number of pooled rows; StartPosition also uses it when computing the offset.
    /// </summary>
    private int _maxGridItem = 7;
    private List<GameObject> _itemList = new List<GameObject>();

    //---------------------------------------------------
    void Awake()
    {
        _maxMatchCount = ArenaTournamentData.GetMaxWinCount();

        _uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
        _uiWrapContent.onInitializeItem = this.OnInitializeItem;

        Transform _transform = transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject _object = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaTournamentBattleRewardGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _item = _object.transform;
            _item.parent = _transform;
            _item.localScale = Vector3.one;
            _item.localPosition = Vector3.zero;
            // Items start hidden until OnInitializeItem decides whether their index has a reward.
            _object.SetActive(false);
            _itemList.Add(_object);
        }
    }

    //---------------------------------------------------|
    private void Initialize()
    {		
        ArenaTournamentBasicList _tournamentList = ArenaTournamentData.GetArenaTournamentBasicList();

        if (_tournamentList == null)
        {
            return;
        }

		_rewardBasicList = _tournamentList._itemList;

        // One row more than rewards; the top row asks for index N, which GetRewardBasicByIndex
        // maps to the final when N equals the max win count.
        _maxRewardCount = _rewardBasicList.Count + 1;
		
        if (_uiWrapContent != null)
        {
            // UIWrapContent hands out zero or negative indexes here, which OnInitializeItem turns
            // positive.
            _uiWrapContent.minIndex = -_maxRewardCount;
            _uiWrapContent.maxIndex = 0;
            
            StartPosition(0);
        }
    }

    //---------------------------------------------------
    private void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            if(_uiPanel == null)
            {
                _uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
            }

            float _panelHalfSize = 0.0f;
            Vector2 _panelSize = _uiPanel.GetViewSize();

            // panel 영역의 크기 가져옴.
            _panelHalfSize = _panelSize.y;

            // Full content height minus a 10-unit margin; _panelHalfSize actually holds the whole
            // view height.
            float _totalAddHeight = (_maxRewardCount * _uiWrapContent.itemSize) - 10.0f;
            // 남은 큰 높이
            float _restOverHeight = _totalAddHeight - _panelHalfSize;
            // Keeps the target row about three rows below the top: 7 * 0.5 truncates to 3.
            float _outRealPosition = Mathf.Max(0, _position - (int)(_maxGridItem * 0.5f)) * _uiWrapContent.itemSize;
            // 순수 Child Index 의 y 위치
            float _realPosition = Mathf.Min(_restOverHeight, _outRealPosition);

            _objectPanel.SendMessage("Init");

            // When clamped to the end, the offset is pulled back by how far the seven rows exceed
            // the view.
            if (_realPosition == _restOverHeight)
            {
                _realPosition -= (_maxGridItem * _uiWrapContent.itemSize - _panelHalfSize);
            }

            _realPosition = Mathf.Abs(_realPosition);

            StartCoroutine("RepositionChildItem", _realPosition);
        }
    }

    //---------------------------------------------------
    private IEnumerator RepositionChildItem(float _pos)
    {
        // Items are placed one frame after the reset and panel Init.
        yield return null;

        for (int i = 0, maxValue = _itemList.Count; i < maxValue; ++i)
        {
            Transform _transform = _itemList[i].transform;
		    // Rows go downward from the offset, e.g. offset 0 and item size 100 give y 0, -100,
		    // -200.
		    _transform.localPosition = new Vector3(0.0f, -(_pos + i * _uiWrapContent.itemSize), 0.0f);
        }

        _uiWrapContent.UpdateAllItem();
    }

    //---------------------------------
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        // With minIndex negative, real indexes are 0, -1, ...; the absolute value is the row from
        // the top.
        int realIndex = Mathf.Abs(_realIndex);

        if (realIndex < _maxRewardCount)
        {
            _objectGrid.SetActive(true);

            // With 5 rewards, _maxRewardCount is 6: row 0 asks for index 5 and row 5 for index 0.
            ArenaTournamentRewardBasic _rewardBasic = GetRewardBasicByIndex(_maxRewardCount - (realIndex + 1));    // 인덱스가 높게 들어오면 배열 순서가 역순이기 때문에 반대처리를 해버림

            if (_rewardBasic != null)
            {
                // Row 0 is the champion row and row 1 the lose row; every other row shows win
                // rewards.
                _objectGrid.SendMessage("SetChampionIcon", realIndex == 0);
                _objectGrid.SendMessage("SetRewardFlag", realIndex != 1);
                _objectGrid.SendMessage("SetData", _rewardBasic);
            }
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }

    //---------------------------------
    private ArenaTournamentRewardBasic GetRewardBasicByIndex(int _index)
    {
        if (_rewardBasicList == null)
            return null;

        // 원래 결승을 항상 승리하는 형태의 토너먼트 구성이 될수가 없기 때문에 로직이 이런식으로 깔끔하게 분리되지 않지만
        // 기획적으로 결승(지금은 8강)의 경우 승리일때만 있기때문에 로직을 이런식으로 구성한다.
        if (_index == _maxMatchCount)
            _index = _maxMatchCount - 1;

        // Linear search by each reward's own _index field; null when no entry matches.
        for (int i = 0, maxValue = _rewardBasicList.Count; i < maxValue; ++i)
        {
            if (_rewardBasicList[i]._index == _index)
            {
                return _rewardBasicList[i];
            }
        }

        return null;
    }	    
}
