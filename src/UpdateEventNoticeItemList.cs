/*
 * Shows the update event notice entries in a recycled scrolling list. Awake builds five rows and
 * calls Initialize, which takes the current notice list from UpdateEventNoticeData and sets the
 * scroll bounds. UpdateEventNoticeWindow calls Initialize again when it opens. A shortcut click on
 * a row comes back through OnClickShortCut and is passed to the owning window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UpdateEventNoticeItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectOwnerWindow;
    private UIWrapContent _uiWrapContent;
    private List<UpdateEventNoticeBasic> _itemSortList;
    private int _maxGridItem = 5;

    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
        Transform _parent = gameObject.transform;
        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject _obj = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/Festival/UpdateEventNoticeGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            // A failed instantiation leaves one fewer row instead of stopping Awake.
            if (_obj == null)
            {
                continue;
            }
            Transform _objTransform = _obj.transform;
            _objTransform.parent = _parent;
            _objTransform.localScale = Vector3.one;
            _objTransform.localPosition = Vector3.zero;
            // Rows start active here; OnInitializeItem hides those past the last entry.
            _obj.SetActive(true);
            _obj.SendMessage("SetEventTrigger", gameObject);
        }
        Initialize();
    }

    private void Initialize()
    {
        UpdateEventNoticeBasicList _basic = UpdateEventNoticeData.GetUpdateEventNoticeBasicList();
        if (_basic == null)
        {
            return;
        }
        // Keeps a reference to the data's own list, not a copy.
        _itemSortList = _basic._itemList;
        if(_uiWrapContent != null)
         {
            // Bounds for N entries are -(N-1) to 0, so five entries give -4 to 0.
            _uiWrapContent.minIndex = -(_basic._itemList.Count - 1);
            _uiWrapContent.maxIndex = 0;
            gameObject.SendMessage("ResetChildPositions");
            if (_objectPanel != null)
            {
                _objectPanel.SendMessage("Init");
            }
            // Forces every row to be filled again from the new list.
            _uiWrapContent.UpdateAllItem();
         }
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        _objectGrid.SetActive(true);

        int maxSize = _itemSortList.Count;
        // Real index -2 maps to entry 2.
        int index = Mathf.Abs(_realIndex);
        if (index < maxSize)
        {
            _objectGrid.SendMessage("SetData", _itemSortList[index]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }

    private void OnClickShortCut(UpdateEventNoticeBasic _basic)
    {
        if (_objectOwnerWindow != null)
        {
            // Forwarded only while the owner window is active in the hierarchy; otherwise the
            // click is dropped.
            if (_objectOwnerWindow.activeInHierarchy)
            {
                _objectOwnerWindow.SendMessage("OnClickShortCut", _basic);
            }
        }

    }
}
