/*
 * Drives a recycled scrolling list of popular-character rows. Awake builds a fixed pool of seven
 * inactive row objects under this object and hooks UIWrapContent's item callback. Initialize
 * stores the tab, fetches the sorted list from PopularCharManager and sets the wrap index range.
 * When a row is placed, OnInitializeItem maps its index into the list and sets it up by message,
 * and OnClickInfo opens the character card window for a clicked record.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopularCharItemList : MonoBehaviour
{
    // UnityEditor에서 값을 줌
    public GameObject       _objectPanel                                = null;
    public GameObject       _objectParent                               = null;
    public GameObject       _objectEmptyMessage                         = null;
    public GameObject       _objectCharCardWindow                       = null;

    private UIWrapContent   _uiWrapContent                              = null;
    /// <summary>
    /// Size of the row pool; it is also the smallest scroll range used when the list is shorter.
    /// </summary>
    private int             _maxGridItem                                = 7;
    private int             _maxSortItem                                = 0;

    private List<PopularCharBasic>      _popularCharList                = null;
    private PopularCharTabType          _currentTabType                 = PopularCharTabType.PCTT_DUEL;

    private void Awake()
    {
        _uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _transform = transform;

		// Rows are parented under this object with scale and position reset; they stay inactive
		// until OnInitializeItem fills one.
		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject _itemObj = Instantiate(Resources.Load("Prefabs/PopularCharWindow/PopularCharGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform _itemTransform = _itemObj.transform;
            _itemTransform.parent = _transform;
            _itemTransform.localScale = Vector3.one;
            _itemTransform.localPosition = Vector3.zero;
            _itemObj.SetActive(false);
		}
    }

    private void Initialize(int _popularCharTabType)
    {
        _currentTabType = (PopularCharTabType)_popularCharTabType;

        if (null != _uiWrapContent)
        {
            //기존점수/주간점수 인지 설정과 랭커별 설정으로 일단 리스트 만들어주고
            //onInitializeItem에서 리스트를 셋팅
            SetItemList();
        }
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (false == gameObject.activeInHierarchy)
        {
            return;
        }

        // The wrap range runs from a negative minIndex up to 0, so real indices are 0 or negative;
        // for example, -3 maps to the fourth list entry.
        int _index = Mathf.Abs(_realIndex);

        if (_index < _maxSortItem)
        {
            _objectGrid.SetActive(true);
            // Owner and tab type are sent before the data because the row reads the tab type while
            // applying SetData.
            _objectGrid.SendMessage("SetOwnerObject", _objectParent);
            _objectGrid.SendMessage("SetTabType", GameUtil.ParseInt((int)_currentTabType));
            _objectGrid.SendMessage("SetData", _popularCharList[_index]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }

    private void OnClickInfo(PopularCharBasic _popularCharBasic)
    {
        if (null == _popularCharBasic)
        {
            return;
        }

        List<CharBasic> _charBasicList = CharInfoData.GetCharBasicListByUnicode(_popularCharBasic._charUniqueCode);

        if (0 == _charBasicList.Count)
        {
            GameUtil.Log("GetCharBasicListByUnicode is Count = 0 Unicode " + _popularCharBasic._charUniqueCode);
            return;
        }

        // The card shows the last CharBasic for the unique code at its growth max level.
        BattleCharData _charData = new BattleCharData(
            GameUtil.ConvertSimpleByCharCode(_charBasicList[_charBasicList.Count - 1]._code, 
            (byte)_charBasicList[_charBasicList.Count - 1]._growthInfo._maxLevel, 0));

        _objectCharCardWindow.SetActive(true);
        _objectCharCardWindow.SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo((int)CharAbilltyGridInfoType.ET_BATTLE_CHAR_DATA , _charData));
    }

    private void SetItemList()
    {
        // The sort type's numeric value is cast to a CharType for the lookup. The returned list is
        // the manager's shared list, which the next GetPopularCharList call clears and refills.
        _popularCharList                    = PopularCharManager.GetPopularCharList(_currentTabType, (CharType)(byte)(int)PopularCharManager.SortType);
        _maxSortItem                        = _popularCharList.Count;

        gameObject.SendMessage("ResetChildPositions");
        _objectPanel.SendMessage("Init");

        // The range always covers at least the pool size: 3 entries gives -7, and 20 entries gives
        // -20.
        _uiWrapContent.minIndex             = -Mathf.Max(_maxSortItem, _maxGridItem);
        _uiWrapContent.maxIndex             = 0;

        _objectEmptyMessage.SetActive(_maxSortItem == 0);
    }
}
