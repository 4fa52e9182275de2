/*
 * Fills the update event notice window from UpdateEventNoticeData when it opens, normally or as a
 * modal, and records per user which notice was shown. SetData sets the title, contents, background
 * and NPC, then reinitializes the item list. A row's shortcut click arrives at OnClickShortCut,
 * which hands navigation to the move controller along with this window and the name OnClose.
 */
using UnityEngine;

public class UpdateEventNoticeWindow : PackageWindowBase
{
    public GameObject _objectUiMoveController;
    public GameObject _objectTitle;
    public GameObject _objectContents;
    public GameObject _objectBackground;
    public GameObject _objectItemList;

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);
        SetData();
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);
        SetData();
    }

    public override void OnClose()
    {
        // The owner is notified first, then the window hides itself and runs the base close.
        if (_objectOwner != null)
        {
            _objectOwner.SendMessage("OnClose");
        }
        gameObject.SetActive(false);
        base.OnClose();
    }

    private void SetData()
    {
        UpdateEventNoticeBasicList _basic = UpdateEventNoticeData.GetUpdateEventNoticeBasicList();
        if (_basic == null)
        {
            return;
        }
        // The key includes the user index, so each account on the device keeps its own value;
        // GetInt returns 0 when nothing has been stored.
        int _noticeIndex = PlayerPrefs.GetInt("updateeventnotice_" + UserDataManager.UserData.GetUserIndex());
        // Writes and saves only when the stored index differs, so repeated opens of the same
        // notice cause no save.
        if (_noticeIndex != _basic._index)
        {
            PlayerPrefs.SetInt("updateeventnotice_" + UserDataManager.UserData.GetUserIndex(), _basic._index);
            PlayerPrefs.Save();
        }

        _objectTitle.SendMessage("SetText", _basic._titleText);
        _objectTitle.SendMessage("SetTextTopGradation", _basic._titleColorTop);
        _objectTitle.SendMessage("SetTextBottomGradation", _basic._titleColorBottom);
        _objectContents.SendMessage("SetText", _basic._contentsText);
        _objectContents.SendMessage("SetTextTopGradation", _basic._contentsColorTop);
        _objectContents.SendMessage("SetTextBottomGradation", _basic._contentsColorBottom);
        _objectBackground.SendMessage("ChangeSpriteByPath", _basic._bgImagePath);
        // A right-side NPC name other than "none" takes precedence and is mirrored by a 180° Y
        // rotation; otherwise the default NPC is shown unrotated.
        if (_basic._npcPrefabNameR != "none")
        {
            SetNpc(_basic._npcPrefabNameR, true);
        }
        else
        {
            SetNpc(_basic._npcPrefabName, false);
        }
        SetList();
    }

    private void SetList()
    {
        _objectItemList.SendMessage("Initialize");
    }

    private void SetNpc(string _npcName, bool _isRevers)
    {
        if (_objectNpc != null)
        {
            _objectNpc.SetActive(true);
            _objectNpc.SendMessage("SetNpc", _npcName);
            if (_isRevers)
            {
                _objectNpc.SendMessage("SetRotate", new Vector3(0f, 180f, 0f));
            }
        }
    }

    private void OnClickShortCut(UpdateEventNoticeBasic _basic)
    {
        _objectUiMoveController.SendMessage
            ("SelectTarget", new UIMoveControllerBasic(_basic._windowType, _basic._windowSubIndex, 0, gameObject, "OnClose"));
        return;
    }
}
