/*
 * Feeds NoticeManager's notice list into a UIWrapContent that recycles a fixed pool of row
 * objects. On enable it builds the pool once, sizes the wrap range to the list, optionally selects
 * the first notice and resets the scroll position. The wrap content then calls OnInitializeItem to
 * bind each visible row to a notice. Rows report clicks back through OnSelectItem, which records
 * the selected index, passes the notice to the owner window and refreshes every row so the
 * highlight moves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoticeGridItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _ownerWindow;
    public GameObject _objectEmpty;
    public bool _isStartSelect;

    UIWrapContent _uiWrapContent;
    List<NoticeBasic> _itemNoticeList;
    uint _selectItemIndex;
    /// <summary>
    /// Number of row objects instantiated; it is also the minimum size of the scroll range.
    /// </summary>
    int _maxGridItem        = 10;

    void Init()
    {
        // The pool is built only on the first enable; later enables reuse the same rows.
        if (_uiWrapContent == null)
        {
            _uiWrapContent = gameObject.GetComponent<UIWrapContent>();

            _uiWrapContent.onInitializeItem  = OnInitializeItem;

            Transform _gridTransform = gameObject.transform;

            for (int _count = 0; _count < _maxGridItem; _count++)
            {
                GameObject _objectGridItem          = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/NoticeGUI/NoticeGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                
                Transform _gridItemTransform        = _objectGridItem.transform;
                _gridItemTransform.parent           = _gridTransform;
                _gridItemTransform.localScale       = Vector3.one;
                _gridItemTransform.localPosition    = Vector3.zero;
                _objectGridItem.SendMessage("SetEventTrigger", gameObject); // Click 이벤트를 처리해줄 오브젝트를 연결해줌.
            }
        }
    }

    void OnEnable () // activeInHierarchy = true; 일 때 
    {
        Init();

        _itemNoticeList = NoticeManager.GetNoticeList();
        // Real indices run from 0 down to minIndex, so the range covers at least the pool: 3
        // notices give -9, and 25 notices give -24.
        _uiWrapContent.minIndex     = -(Mathf.Max(_maxGridItem, _itemNoticeList.Count) - 1);
        _uiWrapContent.maxIndex     = 0;

        _selectItemIndex = 0;
        _objectEmpty.SetActive(_itemNoticeList.Count == 0);


        if (_isStartSelect && _itemNoticeList.Count > 0)
        {
            // The index is set before UpdateAllItem so the first row is drawn highlighted.
            _selectItemIndex            = _itemNoticeList[0]._index;

            _uiWrapContent.UpdateAllItem();
            _ownerWindow.SendMessage("LateUpdateOnSelectItem", _itemNoticeList[0]);
        }
        else
        {
            _ownerWindow.SendMessage("NullData");
            _uiWrapContent.UpdateAllItem();
        }
        
        StartPosition(0);
    }

    void OnDisable ()
    {
        _selectItemIndex = 0;
    }

    void StartPosition ( int _position )
    {        
        gameObject.SendMessage("ResetChildPositions");
        
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }    

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        #region Filtering
            if ( _itemNoticeList == null )
            {
                return;
            }

            if ( !gameObject.activeInHierarchy )
            {
                return;
            }
        #endregion

        int _itemNoticeCount    = _itemNoticeList.Count;
        // A negative real index maps to its list position by its absolute value: real index -4
        // shows notice 4, and rows past the end of the list are hidden.
        int _count              = Mathf.Abs(_realIndex);

        if (_count < _itemNoticeCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetSelectBasicIndex", _selectItemIndex);
            _objectGrid.SendMessage("SetNoticeBasic", _itemNoticeList[_count]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }

    void OnSelectItem ( NoticeBasic _basic )
    {
        _selectItemIndex = _basic._index;
        
        _ownerWindow.SendMessage("OnSelectItem", _basic);
        _uiWrapContent.UpdateAllItem();
    }    
}
