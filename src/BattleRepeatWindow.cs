/*
 * Shows the state of battle repetition. SetBattleRepeatWindow switches between the in-progress
 * view and a result view. The result view's title carries the repeat count and its message depends
 * on the stop reason and the current play mode. Finishing states also reset BattleRepeatManager
 * and ask the screen-lock object to refresh. OnClickX asks for confirmation in a yes/no box, and
 * OnMsgOk cancels the reservation and shows the result view for a cancel.
 */
using System;
using UnityEngine;

public class BattleRepeatWindow : MonoBehaviour
{
	public GameObject _objectRepeatSettingWindow;
	public GameObject _objectScreenLockObject;
	public GameObject _objectRepeatAlarm;
	public GameObject _objectRepeatButton;
	public GameObject _objectRepeatResultButton;
	public Transform _transfomTitle;
	public UILabel _labelTitle;
	public UILabel _labelFinishMent;
	public Vector3 _posDefault;
	public Vector3 _posFinish;
	/// <summary>
	/// Only BRS_ING shows the repeat button. Every other state, NONE included, shows the result
	/// button instead, and the settings window is hidden in all cases.
	/// </summary>
	private void SetBattleRepeatWindow(BattleRepeatState _state)
	{
		this._objectRepeatSettingWindow.SetActive(false);
		bool isRepeating = _state == BattleRepeatState.BRS_ING;
		this._objectRepeatButton.SetActive(isRepeating);
		this._objectRepeatResultButton.SetActive(!isRepeating);
		// These three states keep the window in its plain form, with the title at _posDefault and
		// an empty finish message, and nothing is reset or refreshed.
		if (_state == BattleRepeatState.NONE || _state == BattleRepeatState.BRS_ING || _state == BattleRepeatState.BRS_CANCLE_RESERVATION)
		{
			this._transfomTitle.localPosition = this._posDefault;
			this._labelTitle.text = LocalTextData.GetLocalText(2290);
			this._labelFinishMent.text = string.Empty;
		}
		else
		{
			this._transfomTitle.localPosition = this._posFinish;
			string titleText = string.Empty;
			titleText = LocalTextData.GetLocalText(2281);
			// "@" in the localized title is replaced by the repeat count, which is read here
			// before BattleRepeatManager.Initialize runs below.
			titleText = titleText.Replace("@", BattleRepeatManager.GetRepeatCount().ToString());
			this._labelTitle.text = titleText;
			switch (_state)
			{
			case BattleRepeatState.BRS_STOP_CANCLE:
				this._labelFinishMent.text = LocalTextData.GetLocalText(2287);
				break;
			case BattleRepeatState.BRS_STOP_INVEN:
				this._labelFinishMent.text = LocalTextData.GetLocalText(2285);
				break;
			// Dungeon-close and movement stops pick their message by play mode, checked in this
			// order, so the first matching mode wins. Finishing states without a case leave the
			// finish message as it was.
			case BattleRepeatState.BRS_STOP_DUNGEON_CLOSE:
				if (BattlePlayManager.IsDuelBattlePlayMode())
				{
					this._labelFinishMent.text = LocalTextData.GetLocalText(2376);
				}
				else if (BattlePlayManager.IsNewStarDuelPlayMode())
				{
					this._labelFinishMent.text = LocalTextData.GetLocalText(2842);
				}
				else
				{
					this._labelFinishMent.text = LocalTextData.GetLocalText(2298);
				}
				break;
			case BattleRepeatState.BRS_STOP_LOSE:
				this._labelFinishMent.text = LocalTextData.GetLocalText(2284);
				break;
			case BattleRepeatState.BRS_STOP_MOVEMENT:
				if (BattlePlayManager.IsDuelBattlePlayMode())
				{
					this._labelFinishMent.text = LocalTextData.GetLocalText(2344);
				}
				else if (BattlePlayManager.IsNewStarDuelPlayMode())
				{
					this._labelFinishMent.text = LocalTextData.GetLocalText(2843);
				}
				else if (BattlePlayManager.IsSpecialGrowthMode())
				{
					this._labelFinishMent.text = LocalTextData.GetLocalText(2456);
				}
				else
				{
					this._labelFinishMent.text = LocalTextData.GetLocalText(2283);
				}
				break;
			case BattleRepeatState.BRS_STOP_REPEAT_DONE:
			{
				string finishText = LocalTextData.GetLocalText(2282);
				finishText = finishText.Replace("@", BattleRepeatManager.GetRepeatCount().ToString());
				this._labelFinishMent.text = finishText;
				break;
			}
			case BattleRepeatState.BRS_STOP_FAIL_DUEL_MATCH:
				this._labelFinishMent.text = LocalTextData.GetLocalText(2345);
				break;
			case BattleRepeatState.BRS_STOP_MAX_LEVEL_ONE:
				this._labelFinishMent.text = LocalTextData.GetLocalText(2530);
				break;
			case BattleRepeatState.BRS_STOP_MAX_LEVEL_ALL:
				this._labelFinishMent.text = LocalTextData.GetLocalText(2531);
				break;
			}
			BattleRepeatManager.Initialize();
			this.UpdateScreendLock();
		}
	}
	public void OnClickClose()
	{
		base.gameObject.SetActive(false);
	}
	public void OnClickX()
	{
		// Without a FindObjectManager instance the click does nothing and no box appears.
		if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2303), base.gameObject, MsgBoxType.MSG_YESNO, 0f, 2279, 1693));
		}
	}
	private void OnMsgOk()
	{
		// Cancels the reservation, shows the cancel result view, and hides the alarm object only
		// if one is assigned.
		BattleRepeatManager.OnCancleReservation();
		this.SetBattleRepeatWindow(BattleRepeatState.BRS_STOP_CANCLE);
		BattleRepeatManager.Initialize();
		if (this._objectRepeatAlarm != null)
		{
			this._objectRepeatAlarm.SetActive(false);
		}
		this.UpdateScreendLock();
	}
	private void UpdateScreendLock()
	{
		GameUtil.Log("UpdateScrrenLock");
		this._objectScreenLockObject.SendMessage("UpdateScreenLock");
	}
	private void OnMsgX()
	{
	}
}
