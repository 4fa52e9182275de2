/*
 * Runs an endless-scroll list of levelup package reward rows on top of a UIWrapContent. Awake
 * creates a fixed pool of five row objects and routes the wrap component's item callback to
 * OnInitializeItem. Initialize, reached by SendMessage, stores the row data, sets the scroll
 * range, and resets the children and the panel. Each time the wrapper recycles a row,
 * OnInitializeItem maps its index to a data entry and fills or hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelupPackageItemList : MonoBehaviour {

    public GameObject _objectPanel;
    public GameObject _objectParent;

    private UIWrapContent           _uiWrapContent               = null;
    private List<LevelupGridItemBasic> _levelupGridItemBasicList    = null;
    /// <summary>
    /// Size of the row pool and the minimum scroll length.
    /// </summary>
    private int                     _maxGridItem                = 5;

    private void Awake()
    {
        // UIWrapContent 세팅
        _levelupGridItemBasicList = new List<LevelupGridItemBasic>();

        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        // Must be assigned before any scroll happens so recycled rows get data.
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform tr = transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject gridObject = Instantiate(Resources.Load("Prefabs/Festival/LevelupPackageListGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform gridTr = gridObject.transform;
            // Rows are parented to this object so UIWrapContent treats them as its children.
            gridTr.parent = tr;

            gridTr.localScale = Vector3.one;
            gridTr.localPosition = Vector3.zero;
        }
    }

    private void OnDisable()
    {
        // Dropping the list means a later Initialize call must supply data before rows can fill
        // again.
        _levelupGridItemBasicList = null;
    }


    private void Initialize(List<LevelupGridItemBasic> _gridBasicList)
    {
        _levelupGridItemBasicList            = _gridBasicList;

        if(_uiWrapContent != null)
        {
            // The scroll length is at least the pool size. With 3 items the range is -4..0; with
            // 12 items it is -11..0. Indices past the data are hidden in OnInitializeItem.
            _uiWrapContent.minIndex = -(Mathf.Max(_gridBasicList.Count, _maxGridItem) - 1);
            _uiWrapContent.maxIndex = 0;

            // Repositions the pooled children for the new range, after which the panel is
            // reinitialised.
            gameObject.SendMessage("ResetChildPositions");

            if (_objectPanel != null)
            {
                _objectPanel.SendMessage("Init");
            }
        }
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // _realIndex = 0이 -1을 무한스크롤하여 만들어줌.
        if (this.gameObject.activeInHierarchy == false)
        {
            return;
        }

        // Real indices run from 0 downward, so realIndex -3 maps to list entry 3.
        int index = Mathf.Abs(_realIndex);
        int maxCount = _levelupGridItemBasicList.Count;

        if(index < maxCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetData", _levelupGridItemBasicList[index]);
            _objectGrid.SendMessage("SetOwner", _objectParent);
        }
        else
        {
            // Padding slots beyond the data, for example slots 3 and 4 when there are 3 items,
            // stay hidden.
            _objectGrid.SetActive(false);
        }
    }
}
