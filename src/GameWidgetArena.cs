/*
 * In-battle arena overlay. Awake deactivates it outside arena modes and, depending on the arena
 * mode, hides the give-up, emoticon and observer count widgets. Battle flow messages such as
 * StartTurn, UpdateUI and StartBattle are forwarded to the sequence, guide and character
 * containers. Give-up opens a yes/no box with this object attached; OnMsgOk then sends the give-up
 * request for the current mode, and its completion resets UI state and loads another scene.
 */
using UnityEngine;

public class GameWidgetArena : MonoBehaviour
{
	public GameObject _objectBattleReadyExtendWindow;

	public GameObject _objectArenaEnemyGiveUpWindow;

	public GameObject _objectBattleCharContain;

	public GameObject _objectBattleGuideContain;

	public GameObject _objectBattleSequenceContain;

	public GameObject _objectBattleEmoticonContain;

	public GameObject _objectGiveUpButton;

	public GameObject _objectEmoticonButton;

	public GameObject _objectObserverCount;

	public GameObject _objectEnable;

	private Transform _transformSequenceContain;

	/// <summary>
	/// Local position captured at Awake so that DisableSequenceContain can be undone.
	/// </summary>
	private Vector3 _sequenceOriginPos = Vector3.zero;

	public void OnClickGiveUp()
	{
		if (FindObjectManager.instance != null)
		{
			// Modes other than arena battle and friendly leave giveUpTextCode at zero, so no surrender box
			// appears.
			int giveUpTextCode = 0;
			if (BattlePlayManager.IsArenaBattleMode())
			{
				giveUpTextCode = 0x74D;
			}
			else if (BattlePlayManager.IsArenaFriendlyMode())
			{
				giveUpTextCode = 0x74E;
			}
			if (giveUpTextCode != 0)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(giveUpTextCode), base.gameObject, MsgBoxType.MSG_YESNO, 0f, MsgCommandType.MCT_UIBAIR, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
	}

	private void ShowArenaBattleEmoticon(ArenaBattleEmoticonData _data)
	{
		this._objectBattleEmoticonContain.SendMessage("ShowEmoticon", _data);
	}

	private void OnCompleteArenaGiveUp()
	{
		UIDisableManager.SetLobbyMoveInitionliaze();
		LoadingManager.LoadLevelAsync(6, string.Empty);
	}

	private void ShowEnemyGiveUpWindow()
	{
		this._objectArenaEnemyGiveUpWindow.SetActive(true);
	}

	private void OnMsgOk()
	{
		// Picks the matching server request; outside both modes nothing is sent.
		if (BattlePlayManager.IsArenaBattleMode())
		{
			WebServerModule.instance.Request(new ArenaGiveUpRequest(new WebRequestBasic.RequestCompleteDelegate(this.OnCompleteArenaGiveUp)));
		}
		else if (BattlePlayManager.IsArenaFriendlyMode())
		{
			WebServerModule.instance.Request(new ArenaFriendlyGiveUpRequest(new WebRequestBasic.RequestCompleteDelegate(this.OnCompleteArenaGiveUp)));
		}
	}

	/// <summary>
	/// Declining does nothing.
	/// </summary>
	private void OnMsgX()
	{
	}

	private void Awake()
	{
		if (BattlePlayManager.IsArena())
		{
			this._objectEnable.SetActive(true);
			this._transformSequenceContain = this._objectBattleSequenceContain.transform;
			// Cached only on the arena path.
			this._sequenceOriginPos = this._transformSequenceContain.localPosition;
			if (BattlePlayManager.IsArenaTournamentMode())
			{
				// Tournament players cannot give up; the observer count shows only when it is
				// above zero.
				this._objectGiveUpButton.SetActive(false);
				int observerCount = ArenaManager.GetObserverCount();
				if (observerCount > 0)
				{
					this._objectObserverCount.SetActive(true);
					this._objectObserverCount.SendMessage("SetText", observerCount.ToString());
				}
				else
				{
					this._objectObserverCount.SetActive(false);
				}
			}
			else if (BattlePlayManager.IsArenaTournamentObserverMode())
			{
				// Observers lose give-up, emoticons and the observer count; other arena modes keep
				// all three as laid out.
				this._objectGiveUpButton.SetActive(false);
				this._objectEmoticonButton.SetActive(false);
				this._objectObserverCount.SetActive(false);
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private void EnableSequenceContain()
	{
		this._transformSequenceContain.localPosition = this._sequenceOriginPos;
	}

	private void DisableSequenceContain()
	{
		// Moved out of view to y 10000 rather than deactivated; EnableSequenceContain puts it back
		// at the cached position.
		this._transformSequenceContain.localPosition = new Vector3(0f, 10000f, 0f);
	}

	private void ResetCharContain()
	{
		this._objectBattleCharContain.SendMessage("ResetCharContain");
	}

	private void StartTurn()
	{
		// Any open ready extend window has its character change cancelled and is closed before the
		// turn starts.
		this._objectBattleReadyExtendWindow.SendMessage("OnCharChangeCancel");
		this._objectBattleReadyExtendWindow.SendMessage("OnCloseProcess");
		this._objectBattleGuideContain.SendMessage("StartTurn");
		this._objectBattleCharContain.SendMessage("StartTurn");
	}

	private void SetObserverStartUI()
	{
		this._objectBattleSequenceContain.SendMessage("SetStartSequence");
		this._objectBattleCharContain.SendMessage("SetStartObserver");
	}

	private void UpdateUI()
	{
		this._objectBattleSequenceContain.SendMessage("UpdateBattleSequence");
		this._objectBattleGuideContain.SendMessage("UpdateGuide");
		this._objectBattleCharContain.SendMessage("UpdateCharContain");
	}

	private void OnChangeDeckCharGridIndex(int _selectGrid)
	{
		this._objectBattleCharContain.SendMessage("OnChangeDeckCharGridIndex", _selectGrid);
	}

	private void StartBattle()
	{
		// Starting the battle hides the pre-battle controls.
		this.DisableUI();
	}

	private void DisableUI()
	{
		this._objectBattleSequenceContain.SendMessage("SetHide");
		this._objectBattleGuideContain.SetActive(false);
		this._objectBattleCharContain.SendMessage("SetHide");
		this._objectGiveUpButton.SetActive(false);
		this._objectEmoticonButton.SetActive(false);
		this._objectBattleEmoticonContain.SetActive(false);
	}

	private void ChangeCharChangeSelect()
	{
		this._objectBattleCharContain.SendMessage("ChangeCharChangeSelect");
	}
}
