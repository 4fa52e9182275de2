/*
 * Backs a recycled scrolling list of friend rows that several friend tabs share; each tab picks
 * the kind of entries to show through SelectSort. SelectSort copies that kind's list from
 * FriendManager into _itemSortList, sets the scroll bounds and resets the scroll. OnInitializeItem
 * then fills the eight pooled rows from it as they wrap. Rows report clicks back into the action
 * methods here, which check a limit, send a server request and, in the completion callback, call
 * SelectSort again to redraw the updated list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FriendListGrid : MonoBehaviour
{
    public GameObject _objectParent;
    public GameObject _objectPanel;
    public GameObject _objectMessageBox;

    public GameObject _objectContain1;

    // Empty
    public GameObject _objectEmpty;

    // UiWrapContent.
    private UIWrapContent _uiWrapContent;
    /// <summary>
    /// Pool of row instances created in Awake; UIWrapContent repositions and reuses them rather
    /// than creating one row per entry.
    /// </summary>
    private List<GameObject> _itemList = new List<GameObject>();
    /// <summary>
    /// Entries of _eType in display order. OnInitializeItem indexes into it, so SortList must
    /// rebuild it whenever the manager's data changes.
    /// </summary>
    private List<FriendDataBasic> _itemSortList = new List<FriendDataBasic>();
    private int _maxGridItem = 8;
    private FriendItemType _eType = FriendItemType.My;

    /// <summary>
    /// Friend awaiting delete confirmation. It is set only when the daily delete allowance is
    /// nonzero and cleared on cancel or after the delete completes.
    /// </summary>
    FriendDataBasic _deleteTarget;

    // Friend GiftList.
    private List<FriendDataBasic> _friendGiftList = new List<FriendDataBasic>();

    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        // Registered before any rows exist, so every wrap repaint goes through OnInitializeItem.
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _parent = transform;
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject _obj = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/FriendGUI/FriendListItem", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            Transform _objTransform = _obj.transform;
            _objTransform.parent = _parent;
            _objTransform.localScale = Vector3.one;
            _objTransform.localPosition = Vector3.zero;
            // Each row is told to report clicks to this object, which is how DeleteMyFriend,
            // GiftMyFriend and the other action methods receive a FriendDataBasic.
            _obj.SendMessage("SetEventTrigger", gameObject);
            // Rows stay hidden until OnInitializeItem gives them an entry.
            _obj.SetActive(false);
            _itemList.Add(_obj);
        }
    }

    private void AllItemInActive()
    {
        for (int i = 0; i < _itemList.Count; ++i)
        {
            _itemList[i].SetActive(false);
        }
    }

    private void SelectSort(FriendItemType _type)
    {
        _eType = _type;
        // Hides every row before the rebuild, so rows of the previous kind are not left showing.
        AllItemInActive();
        SortList(_eType);
        StartPosition(0);
    }

    private void SortList(FriendItemType _type)
    {
        _itemSortList.Clear();
        // Entries are copied into _itemSortList so that SortFriend, which takes the list by ref,
        // works on this grid's own list.
        List<FriendDataBasic> _itemList = FriendManager.GetTypeFriendsList(_type);
        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            _itemSortList.Add(_itemList[i]);
        }

        // Only the My list is sorted, by the chosen sort key and direction; other kinds keep the
        // manager's order.
        if (_type == FriendItemType.My)
        {
            FriendManager.SortFriend(FriendManager.MyFriendSortType, FriendManager.MyFriendSortDescending, ref _itemSortList);
        }

        _objectEmpty.SetActive(false);
        // An empty Accept or Request list shows the placeholder with its own text; an empty My or
        // Find list shows nothing.
        if (_itemSortList.Count == 0)
        {
            switch (_type)
            {
                case FriendItemType.Accept:
                    _objectEmpty.SetActive(true);
                    _objectEmpty.SendMessage("SetText", LocalTextData.GetLocalText(784));
                    break;
                case FriendItemType.Request:
                    _objectEmpty.SetActive(true);
                    _objectEmpty.SendMessage("SetText", LocalTextData.GetLocalText(783));
                    break;
            }
        }

        _uiWrapContent.minIndex = GameUtil.ScrollViewVerticalIndex(_itemSortList.Count);
        // Indices run from minIndex up to 0. Rows get negative real indices going down the list,
        // and OnInitializeItem turns them positive.
        _uiWrapContent.maxIndex = 0;
    }

    private void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            // The scroll offset is the row index times the row size; every caller here passes 0,
            // so the list opens at its first entry.
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Skips filling while the grid is hidden in the hierarchy.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        int _maxSize = _itemSortList.Count;
        // With 5 entries, real index -4 fills entry 4, and -5 hides the row.
        int _absIndex = Mathf.Abs(_realIndex);
        if (_absIndex < _maxSize)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetItemType", _eType);
            _objectGrid.SendMessage("CreateTypeItem", _itemSortList[_absIndex]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }

    //  DeleteFriend
    private void DeleteMyFriend(FriendDataBasic _data)
    {
        // A zero daily allowance only shows a notice. No target is stored, so a later OnMsgOk
        // sends nothing.
        if (UserDataManager.DailyData.GetDeleteFriendCount() == 0)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2381), null, MsgBoxType.MSG_BASE,0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        else
        {
            _deleteTarget = _data;
            _objectMessageBox.SetActive(true);
            // Yes/no box with this object passed in; the deletion itself waits for OnMsgOk.
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1538), gameObject, MsgBoxType.MSG_YESNO, 0f,2184,1693));
        }
    }

    void OnMsgOk()
    {
        // The target is null after OnMsgX or a completed delete, so a repeated confirmation sends
        // nothing.
        if (_deleteTarget == null)
        {
            return;
        }
        WebServerModule.instance.Request(new FriendDelete(_deleteTarget.GetIndex(), this.CompleteDeleteFriend));
    }

    void OnMsgX()
    {
        _deleteTarget = null;
    }

    private void CompleteDeleteFriend()
    {
        _deleteTarget = null;
        SelectSort(FriendItemType.My);
        // Updates the count label on the containing tab through its RenewalFriendCount.
        _objectContain1.SendMessage("RenewalFriendCount");
    }
    
    //  GiftFriend
    private void AllGiftMyFriends()
    {
        _friendGiftList.Clear();
        List<FriendDataBasic> _itemlist = FriendManager.GetFriendsList();
        for (int i = 0, max = _itemlist.Count; i < max; ++i)
        {
            // A friend is eligible once GetGiftSeconds reaches _friendGiftTime: with a limit of
            // 3600, 4000 passes and 1200 is skipped.
            if (_itemlist[i].GetGiftSeconds() < FriendInfoData.Data._friendGiftTime)
            {
                continue;
            }
            _friendGiftList.Add(_itemlist[i]);
        }

        if (_friendGiftList.Count == 0)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1048), null, MsgBoxType.MSG_BASE,0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        else
        {
            // One request carries every eligible friend; the true flag sets it apart from
            // GiftMyFriend's single-friend request.
            WebServerModule.instance.Request(new FriendshipPresent(true, _friendGiftList, this.CompleteGiftAllFriend));
        }   
    }

    private void CompleteGiftAllFriend()
    {
        // Reads _friendGiftList as it stands when the reply arrives. The success text gets that
        // count in [1], so three gifted friends give 3.
        if (_friendGiftList.Count == 0)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1048), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        else
        {
            string _text = LocalTextData.GetLocalText(1047);
            _text = _text.Replace("[1]", _friendGiftList.Count.ToString());
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(_text, null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        // Redraws the My list so the rows are rebuilt from the manager's data after the gift.
        SelectSort(FriendItemType.My);
    }

    private void GiftMyFriend(FriendDataBasic _data)
    {
        // Same eligibility test as the gift-all path; a friend below the limit gets a notice and
        // no request.
        if (_data.GetGiftSeconds() < FriendInfoData.Data._friendGiftTime)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1109), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }

        _friendGiftList.Clear();
        // The shared list is reused as a one-entry list for the request.
        _friendGiftList.Add(_data);
        WebServerModule.instance.Request(new FriendshipPresent(false, _friendGiftList, CompleteGiftFriend));
    }

    private void CompleteGiftFriend()
    {
        SelectSort(FriendItemType.My);
    }

    //  ApplyFriend.
    private void ApplyFriend(FriendDataBasic _data)
    {
        // The Accept list's size is compared against the maximum number of sent requests; at or
        // above it the request is refused without contacting the server.
        if (FriendManager.GetAcceptFriendsList().Count >= FriendInfoData.Data._friendMaxRequestSent)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1034), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        else
        {
            // The target is identified by the player's user index, whereas deletes and cancels use
            // the entry's GetIndex.
            WebServerModule.instance.Request(new FriendAcceptingRequests(_data.GetPlayerInfoData().GetUserIndex(), this.CompleteApplyFriend));
        }
    }

    private void CompleteApplyFriend()
    {
        SelectSort(FriendItemType.Find);
    }

    //  RejectRequest.
    private void RejectRequest(FriendDataBasic _data)
    {
        GameUtil.Log("RejectRequest");
        // Sends the entry index; on completion the Request view is redrawn.
        WebServerModule.instance.Request(new FriendRequestCancel(_data.GetIndex(), this.CompleteRejectFriend));
    }

    private void CompleteRejectFriend()
    {
        SelectSort(FriendItemType.Request);
    }

    private void AllAcceptFriend()
    {
        GameUtil.Log("AllAcceptFriend");
        if (FriendManager.GetRequestFriendsList().Count == 0)
        {
            return;
        }

        // Iterates a copy, so the manager's request list can change during the loop without
        // breaking the foreach.
        List<FriendDataBasic> _reqList = new List<FriendDataBasic>(FriendManager.GetRequestFriendsList());
        foreach (FriendDataBasic _data in _reqList)
        {
            // Checked before each accept. The first time the friend count is at the maximum, the
            // message shows once and the remaining requests are left as they are.
            if (FriendManager.GetFriendsList().Count < FriendInfoData.Data._friendMaxFriend)
            {
                AcceptFriend(_data);
            }
            else
            {
                _objectMessageBox.SetActive(true);
                _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1033), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                break;
            }
        }
    }

    private void AcceptFriend(FriendDataBasic _data)
    {
        GameUtil.Log("AcceptFriend");
        // Repeats the limit check so that a single accept from a row is guarded too; at the
        // maximum no request is sent.
        if (FriendManager.GetFriendsList().Count >= (FriendInfoData.Data._friendMaxFriend))
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1033), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        else
        {
            // Sends both the request's entry index and the requesting player's user index.
            WebServerModule.instance.Request(new FriendRequestOK(_data.GetIndex(), _data.GetPlayerInfoData().GetUserIndex(), this.CompleteAcceptFriend));
        }
    }

    private void CompleteAcceptFriend()
    {
        SelectSort(FriendItemType.Request);
    }

    //  CancelApplyFriend.
    private void AllCanleApply()
    {
        GameUtil.Log("AllCancelApply");
        if (FriendManager.GetAcceptFriendsList().Count == 0)
        {
            return;
        }

        // Snapshot for the same reason; one cancel goes out per sent request, and each completion
        // redraws the Accept view.
        List<FriendDataBasic> _reqList = new List<FriendDataBasic>(FriendManager.GetAcceptFriendsList());
        foreach (FriendDataBasic _data in _reqList)
        {
            CancelApply(_data);
        }
    }

    private void CancelApply(FriendDataBasic _data)
    {
        GameUtil.Log("CancelApply");
        WebServerModule.instance.Request(new FriendAcceptingCancel(_data.GetIndex(), CompleteCancelFriend));
    }

    private void CompleteCancelFriend()
    {
        SelectSort(FriendItemType.Accept);
    }

    private void ShowPlayerInfo(FriendDataBasic _data)
    {
        // Both messages go to components on this same object; ShowPlayerInfoCard receives the
        // player's user index.
        gameObject.SendMessage("SetEventTrigger", gameObject);
        gameObject.SendMessage("ShowPlayerInfoCard", _data.GetPlayerInfoData().GetUserIndex());
    }
}
