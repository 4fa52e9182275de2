/*
 * Handles the detail view of one territory battle log entry: replaying the battle, asking for
 * revenge, opening a card view, and removing entries the server can no longer serve.
 * SetTerritoryHistoryBasic must run before the buttons are used, since they read that entry. A
 * replay with no deck data takes two passes, with a server request in between.
 */
using UnityEngine;
using System.Collections;

public class TerritoryLogContain : MonoBehaviour
{
    public GameObject _objectCardModalWindow = null;
    public GameObject _objectTerritorialList = null;
    public GameObject _objectTerritorialExpansion = null;
    public GameObject _objectInventory = null;
    public GameObject _objectInfoText = null;

    private TerritoryHistoryBasic _territoryHistoryBasic = null;

    private bool _isDeckRequest = false;

    private void Awake()
    {
        // Puts the replay time limit from the basic list where "@" appears in the text, so a limit
        // of 48 shows as 48.
        _objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(268).Replace("@", TerritorialData.GetBasicList()._replayLimitHours.ToString()));
    }

    private void OnDisable()
    {
        // The request flag is kept when IsNotChangeLevel is true and cleared otherwise.
        if (LoadingManager.IsNotChangeLevel())
            return;

        _isDeckRequest = false;
    }

    public void OnClickClose()
    {
        gameObject.SendMessage("OnClose");
    }

    private void SetTerritoryHistoryBasic(TerritoryHistoryBasic _basic)
    {
        _territoryHistoryBasic = _basic;
    }

    public void OnBattleReview()
    {
        // With no deck data, the first call asks for the battle history and passes this method as
        // the callback. If the deck is still missing when the callback runs, the entry is deleted
        // on the server and removed from the local list.
        if (_territoryHistoryBasic.HasBattleDeck() == false)
        {
            if (_isDeckRequest == true)
            {
                _isDeckRequest = false;

                System.Collections.ArrayList _arrData = new System.Collections.ArrayList();
                _arrData.Add(_territoryHistoryBasic.GetBattleIndex());

                // The delete request takes a list; here it holds only this entry's battle index.
                WebServerModule.instance.Request(new TerritoryHistoryDelete(_arrData, null));

                TerritorialHistoryManager.GetHistoryList().Remove(_territoryHistoryBasic);
                _objectInventory.SendMessage("SortItemList");
                _objectInventory.SendMessage("UpdateGridItem");

                return;
            }

            _isDeckRequest = true;
            WebServerModule.instance.Request(new BattleHistoryRequest(_territoryHistoryBasic.GetBattleIndex(), 0, OnBattleReview));

            return;
        }

        // A replay needs the game's current battle balance version; a mismatch shows a message and
        // nothing starts.
        if (_territoryHistoryBasic.GetBattleBalanceVersion() != GameDefaultData.Data._battleBalanceVersion)
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2352), null,
                    MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
            }

            return;
        }

        _objectTerritorialExpansion.SendMessage("OnTerritorialHistoryBattleStart", _territoryHistoryBasic);
    }

    public void OnClickRevenge()
    {   
        // The battle index is stored on the manager before the request so the revenge flow can
        // read it.
        TerritorialManager.RevengeBattleIndex = _territoryHistoryBasic.GetBattleIndex();

        WebServerModule.instance.Request(new TerritoryRevengeRequest(gameObject, TerritorialManager.RevengeBattleIndex, OnCompleteRevenge));
    }

    private void OnCompleteRevenge()
    {
        _objectTerritorialExpansion.SendMessage("OnCompleteRevenge");
    }

    private void ShowCardModalWindow(ViewerCardInfo _viewerinfo)
    {
        if (_objectCardModalWindow == null)
            return;

        _objectCardModalWindow.SetActive(true);
        _objectCardModalWindow.SendMessage("SetCardModalViewerInfo", _viewerinfo);
        _objectCardModalWindow.SendMessage("BackBalck", true);
    }

    private void UnSelectLogItem()
    {
        // Passed on only while the inventory is active.
        if (_objectInventory != null && _objectInventory.activeSelf)
            _objectInventory.SendMessage("UnSelectLogItem");
    }

    private void OnFailedRevengeRequest()
    {
        // The entry is dropped from the local list and the list is sorted and redrawn before the
        // message is shown.
        TerritorialHistoryManager.GetHistoryList().Remove(_territoryHistoryBasic);
        _objectInventory.SendMessage("SortItemList");
        _objectInventory.SendMessage("UpdateGridItem");

        if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2645), null,
                MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
        }
    }
}
