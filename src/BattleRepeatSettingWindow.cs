/*
 * Runs the window where the player sets up repeated battles. On enable it either resets
 * BattleRepeatManager or, if a repeat run is already active, switches to the result grid. Either
 * way it then copies the manager's settings into a TempBattleRepeatData working copy. The count
 * buttons, keypad and option toggles edit only that copy, which goes back to the manager through
 * SetTempData when a start or retry goes through. CheckButtonState decides which action button
 * group is visible for the current mode. Confirmation dialogs reply through OnMsgOk or OnMsgX, and
 * _msgType records which question is pending.
 */
using System;
using UnityEngine;

public class BattleRepeatSettingWindow : MonoBehaviour
{
	private void OnEnable()
	{
		// A repeat run already in progress shows the result grid; otherwise the manager is reset
		// and its repeat flag cleared before the settings are copied.
		if (BattleRepeatManager.IsBattleRepeat())
		{
			this._objectDefaultInfo.SetActive(false);
			this._objectSimpleGrid.SetActive(true);
		}
		else
		{
			this._objectDefaultInfo.SetActive(true);
			this._objectSimpleGrid.SetActive(false);
			BattleRepeatManager.Initialize();
			BattleRepeatManager.SetRepeatOptionCountMaxByCurrentBattleModeType();
			BattleRepeatManager.SetBattleRepeat(false);
		}
		// The working copy is rebuilt on every enable, so edits from a previous opening that were
		// never pushed with SetTempData are dropped.
		this._tempData = new TempBattleRepeatData(BattleRepeatManager.GetRepeatOptionCount(), BattleRepeatManager.GetRepeatCount(), BattleRepeatManager.GetDungeonBattleAbleCount(BattlePlayManager.GetBattleModeType()), BattleRepeatManager.GetDefeatRepeatStop(), BattleRepeatManager.GetEndAppQuit(), BattleRepeatManager.GetCharMaxLevelRepeatStop(), BattleRepeatManager.GetCharMaxLevelRepeatStopType());
		this.UpdateBattleRepeatCount();
		// The defeat-stop check icon is lit when the value is 0, while the app-quit icon below is
		// lit when its value is 1.
		this._objectBattleDefeatStopCheckIcon.SetActive(this._tempData.GetDefeatRepeatStop() == 0);
		this._objectBattleRepeatEndAppQuitCheckIcon.SetActive(this._tempData.GetEndAppQuit() == 1);
		this.UpdateMaxLevelStopType();
		this.CheckButtonState();
	}

	public void OnClose()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Refreshes the count label and enables the minus and plus buttons only while the working copy
	/// says another step in that direction is allowed.
	/// </summary>
	private void UpdateBattleRepeatCount()
	{
		this._labelCurrentOptionCount.text = this._tempData.GetRepeatOptionCount().ToString();
		this._objectMinusButton.SendMessage("SetButtonEnable", this._tempData.IsAbleMinusRepeatCount());
		this._objectPlusButton.SendMessage("SetButtonEnable", this._tempData.IsAblePlusRepeatCount());
	}

	/// <summary>
	/// Flips the flag between 0 and 1; any other stored value is left as it is, and the icon is
	/// then redrawn from the stored value.
	/// </summary>
	public void OnClickDefeatOption()
	{
		int defeatRepeatStop = this._tempData.GetDefeatRepeatStop();
		if (defeatRepeatStop != 0)
		{
			if (defeatRepeatStop == 1)
			{
				this._tempData.SetDefeatRepeatStop(0);
			}
		}
		else
		{
			this._tempData.SetDefeatRepeatStop(1);
		}
		this._objectBattleDefeatStopCheckIcon.SetActive(this._tempData.GetDefeatRepeatStop() == 0);
	}

	public void OnClickAppQuitOption()
	{
		int endAppQuit = this._tempData.GetEndAppQuit();
		if (endAppQuit != 0)
		{
			if (endAppQuit == 1)
			{
				this._tempData.SetEndAppQuit(0);
			}
		}
		else
		{
			this._tempData.SetEndAppQuit(1);
		}
		this._objectBattleRepeatEndAppQuitCheckIcon.SetActive(this._tempData.GetEndAppQuit() == 1);
	}

	/// <summary>
	/// Same 0/1 flip as the other options; the three max-level buttons are then redrawn, because
	/// the type buttons depend on this flag.
	/// </summary>
	public void OnClickMaxLevelOption()
	{
		int charMaxLevelRepeatStop = this._tempData.GetCharMaxLevelRepeatStop();
		if (charMaxLevelRepeatStop != 0)
		{
			if (charMaxLevelRepeatStop == 1)
			{
				this._tempData.SetCharMaxLevelRepeatStop(0);
			}
		}
		else
		{
			this._tempData.SetCharMaxLevelRepeatStop(1);
		}
		this.UpdateMaxLevelStopType();
	}

	/// <summary>
	/// Type 0 is drawn on the first element of _objectBattleCharMaxLevelStopType and type 1 on the
	/// second.
	/// </summary>
	public void OnClickAllMax()
	{
		this._tempData.SetCharMaxLevelRepeatStopType(0);
		this.UpdateMaxLevelStopType();
	}

	public void OnClickOneMax()
	{
		this._tempData.SetCharMaxLevelRepeatStopType(1);
		this.UpdateMaxLevelStopType();
	}

	/// <summary>
	/// Outside campaign all-season mode all three max-level buttons are locked, whatever the stored
	/// values. Otherwise flag 0 means the option is on, so the check is selected and the stored
	/// type picks which type button is selected. Flag 1 selects neither type and locks both type
	/// buttons.
	/// </summary>
	private void UpdateMaxLevelStopType()
	{
		if (!BattlePlayManager.IsCampaignBattleModeAllSeason())
		{
			this._objectBattleCharMaxLevelStopCheck.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
			this._objectBattleCharMaxLevelStopType[0].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
			this._objectBattleCharMaxLevelStopType[1].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
			return;
		}
		if (this._tempData.GetCharMaxLevelRepeatStop() == 0)
		{
			this._objectBattleCharMaxLevelStopCheck.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_SELECT);
			if (this._tempData.GetCharMaxLevelRepeatStopType() == 0)
			{
				this._objectBattleCharMaxLevelStopType[0].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_SELECT);
				this._objectBattleCharMaxLevelStopType[1].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_UNSELECT);
			}
			else
			{
				this._objectBattleCharMaxLevelStopType[0].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_UNSELECT);
				this._objectBattleCharMaxLevelStopType[1].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_SELECT);
			}
		}
		else
		{
			this._objectBattleCharMaxLevelStopCheck.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_UNSELECT);
			this._objectBattleCharMaxLevelStopType[0].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
			this._objectBattleCharMaxLevelStopType[1].SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
		}
	}

	/// <summary>
	/// Steps by _count rather than by 1, so while a press is held the step grows as
	/// DelayTimeProcess raises _count.
	/// </summary>
	private void OnClickMinusRepeat()
	{
		if (this._tempData.IsAbleMinusRepeatCount())
		{
			this._tempData.MinusRepeatOptionCount(this._count);
		}
		this.UpdateBattleRepeatCount();
	}

	/// <summary>
	/// StopAllCoroutines ends any earlier press. DelayTimeProcess is started first because
	/// StartCoroutine runs it up to its first yield at once, so _delay and _count are reset before
	/// the repeat coroutine makes its first step.
	/// </summary>
	public void OnPressMinusRepeat()
	{
		if (!this._tempData.IsAbleMinusRepeatCount())
		{
			return;
		}
		base.StopAllCoroutines();
		base.StartCoroutine("DelayTimeProcess");
		base.StartCoroutine("PressMinusRepeatProcess");
	}

	/// <summary>
	/// Stops both the timing and the stepping coroutine, so holding ends the moment the button is
	/// let go.
	/// </summary>
	public void OnReleaseMinusRepeat()
	{
		base.StopAllCoroutines();
	}

	private void OnClickPlusRepeat()
	{
		if (this._tempData.IsAblePlusRepeatCount())
		{
			this._tempData.PlusRepeatOptionCount(this._count);
		}
		this.UpdateBattleRepeatCount();
	}

	public void OnPressPlusRepeat()
	{
		if (!this._tempData.IsAblePlusRepeatCount())
		{
			return;
		}
		base.StopAllCoroutines();
		base.StartCoroutine("DelayTimeProcess");
		base.StartCoroutine("PressPlusRepeatProcess");
	}

	public void OnReleasePlusRepeat()
	{
		base.StopAllCoroutines();
	}

	/// <summary>
	/// Speeds up a held button. Every _uTime seconds _delay is halved, and once it is below 0.01
	/// each interval also adds _addCount to the step. With the defaults, _delay goes 0.15, 0.075,
	/// 0.0375, 0.01875, 0.009375 over the first four seconds. At the fifth second _count becomes 6,
	/// then 11 at the sixth, and so on. The loop runs as long as _delay stays positive.
	/// </summary>
	private System.Collections.IEnumerator DelayTimeProcess()
	{
		this._delay = this._firstDelay;
		this._count = 1;
		float _time = 0f;
		while (this._delay > 0f)
		{
			if (_time < this._uTime)
			{
				_time += Time.deltaTime;
			}
			else
			{
				if (this._delay < 0.01f)
				{
					this._count += this._addCount;
				}
				_time = 0f;
				this._delay /= 2f;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Makes one step straight away and then waits the current _delay, so the pauses shrink as
	/// DelayTimeProcess halves it. The loop ends once the working copy no longer allows a decrease.
	/// </summary>
	private System.Collections.IEnumerator PressMinusRepeatProcess()
	{
		while (this._tempData.IsAbleMinusRepeatCount())
		{
			this.OnClickMinusRepeat();
			yield return new WaitForSeconds(this._delay);
		}
		yield break;
	}

	private System.Collections.IEnumerator PressPlusRepeatProcess()
	{
		while (this._tempData.IsAblePlusRepeatCount())
		{
			this.OnClickPlusRepeat();
			yield return new WaitForSeconds(this._delay);
		}
		yield break;
	}

	/// <summary>
	/// All six button and title objects are hidden first, so exactly one branch decides what is
	/// visible. In order, the branches are: a repeat run in progress, an ongoing battle in the
	/// battle level, duel main, new star duel main, then the plain battle button.
	/// </summary>
	private void CheckButtonState()
	{
		this._objectBattleButton.SetActive(false);
		this._objectBattleButtonDuel.SetActive(false);
		this._objectRepeatStateButton.SetActive(false);
		this._objectSubTitle.SetActive(false);
		this._objectOKButton.SetActive(false);
		this._objectRepeatCountTitle.SetActive(false);
		if (BattleRepeatManager.IsBattleRepeat())
		{
			string localText = LocalTextData.GetLocalText(2695);
			// Every "@" in the localized text is replaced with the manager's current repeat count.
			localText = localText.Replace("@", BattleRepeatManager.GetRepeatCount().ToString());
			this._objectRepeatCountTitle.SetActive(true);
			this._objectRepeatCountTitle.SendMessage("SetText", localText);
			if (BattlePlayManager.IsDuelBattlePlayMode() || BattlePlayManager.IsNewStarDuelPlayMode())
			{
				// Duel play mode reads the duel tier reward entry and new star duel reads its own;
				// a missing entry shows both tier values as 0.
				ElementType elementType = (!BattlePlayManager.IsDuelBattlePlayMode()) ? ElementType.ET_EX_NEW_STAR_DUEL_TIER : ElementType.ET_EX_DUEL_TIER;
				BattleRewardBasic battleRewardBasicByElementType = BattleRepeatManager.GetBattleRewardBasicByElementType((byte)elementType);
				int tierValue1 = 0;
				int tierValue2 = 0;
				if (battleRewardBasicByElementType != null)
				{
					tierValue1 = battleRewardBasicByElementType._magicValue1;
					tierValue2 = battleRewardBasicByElementType._magicValue2;
				}
				this._objectSubTitle.SetActive(true);
				this._objectSubTitle.SendMessage("SetText", string.Format("({0}{1}/{2}{3})", new object[]
				{
					tierValue1,
					LocalTextData.GetLocalText(14),
					tierValue2,
					LocalTextData.GetLocalText(15)
				}));
			}
			this._objectRepeatCountTitle.SendMessage("Sort");
			this._objectRepeatStateButton.SetActive(true);
		}
		else if (AppMonitor.instance.GetCurrentLevel() == (int)LevelType.LT_BATTLE && BattlePlayManager.GetBattlePlayStateType() != BattlePlayStateType.BPST_NONE)
		{
			this._objectOKButton.SetActive(true);
		}
		else if (BattlePlayManager.IsDuelBattleMainMode())
		{
			this._objectBattleButtonDuel.SetActive(true);
			BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
			DuelBattleStartButtonState state = DuelBattleStartButtonState.NONE;
			// Break time is checked after the deck, so it overrides the empty-deck state when both
			// apply.
			if (ownerPlayData.GetDeckCharDataCount(true) == 0)
			{
				state = DuelBattleStartButtonState.DBSBS_EMPTY_DECK;
			}
			else
			{
				state = DuelBattleStartButtonState.NONE;
			}
			if (GlobalDateManager.GetDuelWeekState() == 0)
			{
				state = DuelBattleStartButtonState.DBSBS_BREAK_TIME;
			}
			// The state is only sent while the button is active in the hierarchy, so an inactive
			// parent means no state is sent.
			if (this._objectBattleButtonDuel.activeInHierarchy)
			{
				this._objectBattleButtonDuel.SendMessage("SetButton", state);
			}
		}
		else if (BattlePlayManager.IsNewStarDuelMainMode())
		{
			this._objectBattleButtonDuel.SetActive(true);
			BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
			DuelBattleStartButtonState state = DuelBattleStartButtonState.NONE;
			if (ownerPlayData.GetDeckCharDataCount(true) == 0)
			{
				state = DuelBattleStartButtonState.DBSBS_EMPTY_DECK;
			}
			else
			{
				state = DuelBattleStartButtonState.NONE;
			}
			if (GlobalDateManager.GetNewStarDuelWeekState() == 0)
			{
				state = DuelBattleStartButtonState.DBSBS_BREAK_TIME;
			}
			if (this._objectBattleButtonDuel.activeInHierarchy)
			{
				this._objectBattleButtonDuel.SendMessage("SetButton", state);
			}
		}
		else
		{
			this._objectBattleButton.SetActive(true);
			this._objectBattleButton.SendMessage("SetButton");
		}
	}

	/// <summary>
	/// Each start path marks repeat as on, hands over the working copy and forwards the click to
	/// the window that starts the battle. That window is skipped if it is unassigned or inactive,
	/// in which case the flag and data are set without a start.
	/// </summary>
	public void OnClickBattleStart()
	{
		if (BattlePlayManager.IsDuelBattleMainMode())
		{
			BattleRepeatManager.SetBattleRepeat(true);
			BattleRepeatManager.SetTempData(this._tempData);
			if (this._objectDuelModeWindow != null && this._objectDuelModeWindow.activeInHierarchy)
			{
				this._objectDuelModeWindow.SendMessage("OnClickBattleStart");
			}
			return;
		}
		if (BattlePlayManager.IsNewStarDuelMainMode())
		{
			BattleRepeatManager.SetBattleRepeat(true);
			BattleRepeatManager.SetTempData(this._tempData);
			if (this._objectNewStarDuelModeWindow != null && this._objectNewStarDuelModeWindow.activeInHierarchy)
			{
				this._objectNewStarDuelModeWindow.SendMessage("OnClickBattleStart");
			}
			return;
		}
		if (BattlePlayManager.IsCampaignBattleModeAllSeason())
		{
			// With max-level stop on (flag 0), starting is refused when no character can still
			// level up. Entries that are null or have no character are not counted, so a list
			// holding only such entries also counts as all at max level.
			if (this._tempData.GetCharMaxLevelRepeatStop() == 0)
			{
				if (BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().Count != 0)
				{
					int notMaxLevelCount = 0;
					for (int i = 0; i < BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().Count; i++)
					{
						BattleCharData battleCharData = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList()[i];
						if (battleCharData != null)
						{
							if (battleCharData.GetChar() != null)
							{
								if (battleCharData.GetLevel() != battleCharData.GetChar()._growthInfo._maxLevel)
								{
									notMaxLevelCount++;
								}
							}
						}
					}
					if (notMaxLevelCount == 0)
					{
						this._msgType = BattleRepeatSettingWindow.RepeatSettingMsgType.RSMT_MAXLEVEL;
						if (FindObjectManager.instance)
						{
							// The box is sent to this window, so its OK comes back to OnMsgOk with
							// RSMT_MAXLEVEL pending.
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2529), base.gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						}
						// Turns max-level stop off and returns without starting the battle.
						this._tempData.SetCharMaxLevelRepeatStop(1);
						this.UpdateMaxLevelStopType();
						return;
					}
				}
			}
			BattleRepeatManager.SetBattleRepeat(true);
			BattleRepeatManager.SetTempData(this._tempData);
			if (this._objectBattleReadyExtendWindow != null && this._objectBattleReadyExtendWindow.activeInHierarchy)
			{
				this._objectBattleReadyExtendWindow.SendMessage("OnMainButtonsByStartClick");
			}
			return;
		}
		BattleRepeatManager.SetBattleRepeat(true);
		BattleRepeatManager.SetTempData(this._tempData);
		if (this._objectBattleReadyExtendWindow != null && this._objectBattleReadyExtendWindow.activeInHierarchy)
		{
			this._objectBattleReadyExtendWindow.SendMessage("OnMainButtonsByStartClick");
		}
	}

	/// <summary>
	/// Recomputes the allowed maximum for the current mode, then redraws the count and the action
	/// buttons so they agree with it.
	/// </summary>
	private void UpdateAPRecharge()
	{
		this._tempData.SetRepeatOptionCountMaxByCurrentBattleModeType();
		this.UpdateBattleRepeatCount();
		this.CheckButtonState();
	}

	private void OnFailBattleRepeatStart()
	{
		BattleRepeatManager.SetBattleRepeat(false);
	}

	/// <summary>
	/// Only opens a yes/no question; the run is stopped in OnMsgOk once it is confirmed.
	/// </summary>
	public void OnClickX()
	{
		this._msgType = BattleRepeatSettingWindow.RepeatSettingMsgType.RSMT_STOP_BATTLE_REPEAT;
		if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2303), base.gameObject, MsgBoxType.MSG_YESNO, 0f, 2279, 1693));
		}
	}

	/// <summary>
	/// Handles the OK of whichever box this window opened. A confirmed stop cancels the
	/// reservation, shows the repeat window in its stop state, resets the manager, refreshes the
	/// alarm and screen lock, and closes this window. For the max-level box it calls
	/// OnClickMaxLevelOption, which flips the flag again, so the 1 set in OnClickBattleStart
	/// returns to 0. The pending type is cleared in both cases.
	/// </summary>
	private void OnMsgOk()
	{
		if (this._msgType == BattleRepeatSettingWindow.RepeatSettingMsgType.RSMT_STOP_BATTLE_REPEAT)
		{
			BattleRepeatManager.OnCancleReservation();
			if (this._objectBattleRepeatWindow != null)
			{
				this._objectBattleRepeatWindow.SetActive(true);
				this._objectBattleRepeatWindow.SendMessage("SetBattleRepeatWindow", BattleRepeatState.BRS_STOP_CANCLE);
			}
			BattleRepeatManager.Initialize();
			if (this._objectRepeatAlarm != null && this._objectRepeatAlarm.activeInHierarchy)
			{
				this._objectRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
			}
			if (this._objectScreenLockObject != null && this._objectScreenLockObject.activeInHierarchy)
			{
				this._objectScreenLockObject.SendMessage("UpdateScreenLock");
			}
			base.gameObject.SetActive(false);
		}
		else if (this._msgType == BattleRepeatSettingWindow.RepeatSettingMsgType.RSMT_MAXLEVEL)
		{
			this.OnClickMaxLevelOption();
		}
		this._msgType = BattleRepeatSettingWindow.RepeatSettingMsgType.NONE;
	}

	private void OnMsgX()
	{
		this._msgType = BattleRepeatSettingWindow.RepeatSettingMsgType.NONE;
	}

	/// <summary>
	/// Pushes the edited copy to the manager without setting the repeat flag, then refreshes the
	/// alarm and closes.
	/// </summary>
	public void OnRetryRepeat()
	{
		BattleRepeatManager.SetTempData(this._tempData);
		if (this._objectRepeatAlarm != null && this._objectRepeatAlarm.activeInHierarchy)
		{
			this._objectRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
		}
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Does nothing unless the repeat alarm object is assigned. If IsAbleBattle refuses, the alarm
	/// is refreshed and this window closes without starting.
	/// </summary>
	public void OnStartRepeat()
	{
		if (this._objectRepeatAlarm != null)
		{
			if (this.IsAbleBattle())
			{
				BattleRepeatManager.SetBattleRepeat(true);
				BattleRepeatManager.SetTempData(this._tempData);
				// The repeat count is raised unless the battle is already at
				// BPST_BATTLE_RESULT_END.
				if (BattlePlayManager.GetBattlePlayStateType() != BattlePlayStateType.BPST_BATTLE_RESULT_END)
				{
					BattleRepeatManager.IncreaseRepeatCount();
				}
				this._objectRepeatAlarm.SetActive(true);
				this._objectRepeatAlarm.SendMessage("OnCompleteBattleRepeatStart");
				if (this._objectRepeatAlarm != null && this._objectRepeatAlarm.activeInHierarchy)
				{
					this._objectRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
				}
			}
			else
			{
				if (this._objectRepeatAlarm != null && this._objectRepeatAlarm.activeInHierarchy)
				{
					this._objectRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
				}
				base.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Checks whether the player has enough of the resource the current mode spends. Duel modes
	/// compare swords, while special and campaign modes compare movement, and growth mode also
	/// needs daily wins left. A refusal shows a box with no reply target; a missing battle entry
	/// refuses without one. Modes not listed always pass.
	/// </summary>
	private bool IsAbleBattle()
	{
		if (BattlePlayManager.IsDuelBattlePlayMode())
		{
			if (UserDataManager.UserData.GetDuelSword() < DuelModeData.GetData()._duelSwordPoint)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2344), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
		}
		else if (BattlePlayManager.IsNewStarDuelPlayMode())
		{
			if (UserDataManager.UserData.GetNewStarDuelSword() < NewStarDuelData.GetData()._newStarDuelSwordPoint)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2843), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
		}
		else if (BattlePlayManager.IsSpecialTotalMode())
		{
			SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
			if (specialModeBattleBasic == null)
			{
				return false;
			}
			if (UserDataManager.UserData.GetMovement() < specialModeBattleBasic._movement)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2283), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			if (BattlePlayManager.IsSpecialGrowthMode())
			{
				if (UserDataManager.DailyData.GetGrowthModeWinLimitCount() <= 0)
				{
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2456), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					return false;
				}
			}
		}
		else if (BattlePlayManager.IsCampaignBattleModeAllSeason())
		{
			CampaignModeBattleBasic campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
			if (campaignModeBattleBasic == null)
			{
				return false;
			}
			// Campaign cost depends on the chapter level selected for the battle's season.
			if (UserDataManager.UserData.GetMovement() < campaignModeBattleBasic.GetMovement(UserCampaignManager.GetSelectChapterLevel(campaignModeBattleBasic._seasonType)))
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2283), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The keypad is created on first use and reused afterwards. It is capped at the dungeon battle
	/// count for the current mode and reports back through SetInputLabelCount.
	/// </summary>
	public void OnClickKeyPadShow()
	{
		if (this._objectKeyPad == null)
		{
			this._objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard(base.gameObject, this._labelCurrentOptionCount, BattleRepeatManager.GetDungeonBattleAbleCount(BattlePlayManager.GetBattleModeType()), "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON, KeyBoardPopUpWindow.KBPUW_NONE);
		}
		else
		{
			NumberKeyBoardManager.SetNumberKeyBoardData(this._objectKeyPad, base.gameObject, this._labelCurrentOptionCount, BattleRepeatManager.GetDungeonBattleAbleCount(BattlePlayManager.GetBattleModeType()), "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON, KeyBoardPopUpWindow.KBPUW_NONE);
		}
	}

	/// <summary>
	/// Hides the keypad and then stores the typed number in the working copy; the label is redrawn
	/// from the copy, not from the typed text.
	/// </summary>
	private void SetInputLabelCount(string _count)
	{
		this._objectKeyPad.SetActive(false);
		int optionCount = 0;
		// Unparsable input leaves optionCount at 0, which is passed on to the working copy as is.
		int.TryParse(_count, out optionCount);
		this._tempData.SetRepeatOtionCount(optionCount);
		this.UpdateBattleRepeatCount();
	}

	public GameObject _objectDuelModeWindow;

	public GameObject _objectNewStarDuelModeWindow;

	public GameObject _objectBattleReadyExtendWindow;

	public GameObject _objectBattleRepeatWindow;

	public GameObject _objectScreenLockObject;

	public GameObject _objectRepeatAlarm;

	public UILabel _labelCurrentOptionCount;

	public GameObject _objectMinusButton;

	public GameObject _objectPlusButton;

	public GameObject _objectBattleDefeatStopCheckIcon;

	public GameObject _objectBattleRepeatEndAppQuitCheckIcon;

	public GameObject _objectBattleCharMaxLevelStopCheck;

	/// <summary>
	/// Element 0 is the all-max type button (type 0) and element 1 the one-max type button (type
	/// 1).
	/// </summary>
	public GameObject[] _objectBattleCharMaxLevelStopType = new GameObject[2];

	public GameObject _objectBattleButton;

	public GameObject _objectBattleButtonDuel;

	public GameObject _objectOKButton;

	public GameObject _objectRepeatStateButton;

	public GameObject _objectDefaultInfo;

	public GameObject _objectSimpleGrid;

	public GameObject _objectRepeatCountTitle;

	public GameObject _objectSubTitle;

	private GameObject _objectKeyPad;

	/// <summary>
	/// Timing settings for a held count button, read by DelayTimeProcess.
	/// </summary>
	public float _delayTime = 0.02f;

	public float _firstDelay = 0.15f;

	/// <summary>
	/// Seconds between halvings of _delay.
	/// </summary>
	public float _uTime = 1f;

	/// <summary>
	/// Step applied by each count change; reset to 1 at the start of each press and raised while it
	/// is held.
	/// </summary>
	public int _count = 1;

	/// <summary>
	/// Added to _count each interval once _delay has dropped below 0.01.
	/// </summary>
	public int _addCount = 5;

	public float _addLimitDelay = 0.01f;

	/// <summary>
	/// Current wait between steps of a held button, set and halved by DelayTimeProcess.
	/// </summary>
	private float _delay;

	/// <summary>
	/// Which message box is waiting for an answer, so OnMsgOk knows what to do; cleared after each
	/// answer.
	/// </summary>
	private BattleRepeatSettingWindow.RepeatSettingMsgType _msgType;

	/// <summary>
	/// Working copy of the repeat settings, edited here and only handed to the manager when a start
	/// or retry goes through.
	/// </summary>
	private TempBattleRepeatData _tempData;

	/// <summary>
	/// Tells apart the two message boxes this window opens so their OK can be handled; NONE means
	/// no box is pending.
	/// </summary>
	private enum RepeatSettingMsgType
	{
		NONE,
		RSMT_MAXLEVEL,
		RSMT_STOP_BATTLE_REPEAT
	}
}
