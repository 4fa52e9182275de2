/*
 * Drives a scrolling list of hotdeal package cells on a UIWrapContent that recycles a fixed pool
 * of grid objects built in Awake. Initialize stores the package list, sets the wrap index range,
 * resets the scroll position and selects the first package. Whenever the wrap content moves a
 * cell, OnInitializeItem fills it with the package at the absolute real index, shows an empty
 * placeholder, or hides it. A selection is forwarded to _objectParent as OpenWindow, and every
 * cell is then refreshed so it can show the selected state.
 */
using System.Collections.Generic;

using UnityEngine;

public class HotdealItemList : MonoBehaviour
{
    public GameObject				_objectPanel;						//< 스와이프 이동을 위한 UIPanel GameObject(UPHAS 규정으로 이동)
    public GameObject				_objectParent;						//< 호출될 parent object

    private UIPanel					_uiPanel;							//< 주로 스크롤 거리계산
    private UIWrapContent			_uiWrapContent;						//< 이동되는 grid 가진 panel

    private	List<HotdealPackageBasic> _hotdealPackageBasicList			= null;		//< 표시될 HotdealPackageBasic list

    private HotdealPackageBasic		_currentBasic						= null;		//< 현재 선택된 basic
    /// <summary>
    /// Awake builds exactly this many pooled cells, and Initialize never lets the wrap range hold
    /// fewer slots than this.
    /// </summary>
    private int						_maxGridItem						= 8;		//< 화면상 grid 최대 개수 - 눈에 보이지 않는 영역을 포함하기 위해 여분 - 앞쪽 하나, 뒤쪽 하나 여분
    /// <summary>
    /// Cells whose absolute index is past the list but below this count get an empty placeholder
    /// instead of being hidden.
    /// </summary>
    private int						_maxScreenCount						= 7;		//< 화면상 grid 최대 개수 - 눈에 보이는 영역
    private List<GameObject>		_itemList							= new List<GameObject>();	//< instantioate를 통해 생성된 grid

    void Awake()
    {
        _uiWrapContent					= this.gameObject.GetComponent<UIWrapContent>();
        // The wrap content calls this back each time it repositions a pooled cell.
        _uiWrapContent.onInitializeItem	= OnInitializeItem;

        Transform _transformParent		= this.transform;

        for (int index = 0; index < _maxGridItem; ++index)
        {
            var loadObject				= Resources.Load("Prefabs/HotdealPackageWindow/HotdealPackageGridItem", typeof(GameObject)) as GameObject;
            GameObject _throwItem		= GameObject.Instantiate(loadObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _transform		= _throwItem.transform;
            _transform.parent			= _transformParent;
            _transform.localScale		= Vector3.one;
            _transform.localPosition	= Vector3.zero;

            // Hands this object to the cell so its clicks come back here as OnSelectItem.
            _throwItem.SendMessage("SetEventTrigger", this.gameObject);
            // Cells stay inactive until OnInitializeItem decides what they show.
            _throwItem.SetActive(false);

            _itemList.Add(_throwItem);
        }
    }

    void OnDisable()
    {
        // Clearing the selection makes the next Initialize's OnSelectItem pass the equality check,
        // so the first package's window opens again.
        _currentBasic					= null;
    }

    //< basicList를 통해 초기화 처리
    void Initialize(List<HotdealPackageBasic> _basicList)
    {
        _hotdealPackageBasicList		= _basicList;

        if ( _uiWrapContent != null && _hotdealPackageBasicList != null )
        {
            // Real indexes run from 0 downward, for example 3 packages give Max(8,3)=8 and a range
            // of -7..0, while 12 packages give -11..0.
            _uiWrapContent.minIndex		= -( Mathf.Max(_maxGridItem, _hotdealPackageBasicList.Count) - 1 );
            _uiWrapContent.maxIndex		= 0;
            StartPosition(0);

            if (_hotdealPackageBasicList.Count > 0)
                OnSelectItem(_hotdealPackageBasicList[0]);
        }
    }

    //< 초기화
    void StartPosition(int _position)
    {
        this.gameObject.SendMessage("ResetChildPositions");

        if( _objectPanel )
        {
            _objectPanel.SendMessage("Init");
            // The scroll offset is _position times the cell size, so Initialize's 0 scrolls to the
            // top.
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize) );
        }
    }

    //< item 찾기 초기화
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if( _hotdealPackageBasicList == null )
            return;

        if (!gameObject.activeInHierarchy)
            return;

        // Real indexes are negative, so -2 maps to package 2.
        int abs					= Mathf.Abs(_realIndex);
        int count				= _hotdealPackageBasicList.Count;

        if( abs < count)
        {
            HotdealPackageBasic _basic = _hotdealPackageBasicList[abs];

            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetHotdealPackageBasic", _basic);

            // Recycled cells get the current selection again so their highlight matches.
            if( _currentBasic != null )
                _objectGrid.SendMessage("OnSelectItem", _currentBasic._index);
        }
        else if (abs < _maxScreenCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetEmpty");
        }
        else
			_objectGrid.SetActive(false);
    }

    //< item 선택
    void OnSelectItem(HotdealPackageBasic _basic)
    {
        // Clicking the already selected package does nothing, so the window is not reopened.
        if (_currentBasic != _basic)
        {
            _currentBasic = _basic;

            if ( _objectParent != null )
                _objectParent.SendMessage("OpenWindow", _currentBasic);

            UpdateAllItem();
        }
    }

    //< select 와 같이 갱신이 필요한 요소를 갱신
    void UpdateAllItem()
    {
        _uiWrapContent.UpdateAllItem();
    }
}
