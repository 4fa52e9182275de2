/*
 * Window for rearranging the territory defence deck. When enabled it fades out the black screen,
 * starts the deck batch manager and its extended window on map type 2, and moves the expansion
 * screen out of view. Closing runs in steps. CloseWindow starts the hide. OnCompleteHideProcess
 * fades in. OnCompleteFadeIn brings the expansion screen back, refreshes its list and turns this
 * window off. Unsaved deck changes are first confirmed with a yes/no message aimed at this window.
 */
using UnityEngine;

public class TerritoryDefenceRelocationWindow : MonoBehaviour
{
	public GameObject _objectTerritorialExpansion = null;
    public GameObject _objectDeckBatchManager = null;
    public GameObject _objectExtendDeckBatchWindow = null;

    /// <summary>
    /// Far enough along x to keep the expansion screen out of sight while this window is open; it
    /// is set back to zero in OnCompleteFadeIn.
    /// </summary>
    private Vector3 _vExpansionPosition = new Vector3(10000f, 0f, 0f);

    private void OnEnable()
    {
        BackButtonManager.SetBattleReadyExtendWindowButtonBlock(false);
        BackButtonManager.OpenWindow(gameObject);
        BlackScene.instance.SetFadeOut(null, 0.3f);

        _objectDeckBatchManager.SetActive(true);
        // Sets this window as the event target for the deck batch manager.
        _objectDeckBatchManager.SendMessage("SetEventTrigger", gameObject);

        _objectDeckBatchManager.SendMessage("SetBattleMap", 2);

        _objectExtendDeckBatchWindow.SetActive(true);
        _objectExtendDeckBatchWindow.SendMessage("SetBattleReadyStart");
        _objectExtendDeckBatchWindow.SendMessage("SetDeckBatchType", 2);

        _objectDeckBatchManager.SendMessage("StartDeckChangeCheckProcess");

        _objectTerritorialExpansion.transform.localPosition = _vExpansionPosition;

    }

	public void OnClickBackButton()
	{
		// If the deck has changed, closing waits for the yes/no answer: OnMsgOk drops the changes
		// and closes, and OnMsgX leaves the window open.
		if (CharDeckManager.IsDeckChange())
		{
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(
                LocalTextData.GetLocalText(12321), gameObject, MsgBoxType.MSG_YESNO, 0f, 2330, 2331));
            }

			return;
		}

		CloseWindow();
	}

    private void OnMsgOk()
    {
        CharDeckManager.DeckChangeStateInit();
        CloseWindow();
    }

    private void OnMsgX()
    {
    }

    private void OnClose()
    {
        OnClickBackButton();
    }

	private void CloseWindow()
	{	
        // Turns the button block back on that OnEnable turned off.
        BackButtonManager.SetBattleReadyExtendWindowButtonBlock(true);
        _objectDeckBatchManager.SendMessage("StopDeckChangeCheckProcess");
        _objectExtendDeckBatchWindow.SendMessage("LeaveDeckBatchToHide");
	}

    private void OnCompleteHideProcess()
    {
        BlackScene.instance.SetFadeIn(OnCompleteFadeIn);
    }

    private void OnCompleteBatchCreatePlayData()
    {
    }

    private void OnCompleteFadeIn()
    {
        _objectTerritorialExpansion.SendMessage("ChangeBackground", 3);
        _objectTerritorialExpansion.SendMessage("SetTerritoryList");

        _objectTerritorialExpansion.transform.localPosition = Vector3.zero;

        _objectDeckBatchManager.SetActive(false);
        gameObject.SetActive(false);

        // Unregisters only here, after the fade-in, not when CloseWindow starts the hide.
        BackButtonManager.CloseWindow(gameObject);
        BlackScene.instance.SetFadeOut(null, 0.3f);
    }
}
