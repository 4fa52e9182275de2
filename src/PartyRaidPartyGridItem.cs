/*
 * Drives one row of the party raid list: SetData copies a PartyInvenBasic into the row, fills the
 * dungeon, name and progress widgets, then picks the info or reward button and starts a
 * remaining-time countdown. Clicks read the same party object and the tab type set by SetTabType,
 * and forward work to the event-trigger object through SendMessage. Two coroutines, started and
 * stopped by name, update the remaining-time label and the invite cooldown text once per second.
 * SetEmpty and OnDisable stop both countdowns.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class PartyRaidPartyGridItem : MonoBehaviour
{
	/// <summary>
	/// Root of the row's visible content; SetData shows it and SetEmpty hides it.
	/// </summary>
	public GameObject _objectEnable;
	public GameObject _objectDungeonIcon;
	public GameObject _objectLevelName;
	public GameObject _objectLockIcon;
	public GameObject _objectPartyName;
	public GameObject _objectPartyNameSort;
	public UIProgressBar _uiProgressBar;
	public GameObject _objectProgressRate;
	public GameObject _objectCompleteFail;
	public GameObject _objectCompleteSuccess;
	public GameObject _objectRemainTime;
	public GameObject _objectButtonText;
	public GameObject _objectMemberCount;
	public GameObject _objectInfoButton;
	public GameObject _objectRewardButton;

	/// <summary>
	/// Object that receives RefreshPartyList, OnPartyInvite and OnRewardRequest messages; set
	/// through SetEventTrigger.
	/// </summary>
	private GameObject _objectEventTrigger;
	/// <summary>
	/// Party shown by this row; null until SetData gets a non-null party, and every click handler
	/// returns early while it is null.
	/// </summary>
	private PartyInvenBasic _partyInvenBasic = null;
	private PartyListTabType _tabType = PartyListTabType.PLTT_INVITE;

	public void OnClickPartyInfo()
	{		
		if(_partyInvenBasic == null)
			return;

		// On the invite tab a click sends an invite, limited by a cooldown kept on the shared
		// party object; other tabs open the party info window instead.
		if(_tabType == PartyListTabType.PLTT_INVITE)
		{
			if(_partyInvenBasic.InviteRefreshCoolTime > 0)
			{
				if(FindObjectManager.instance)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6664),null,MsgBoxType.MSG_SHADOW_OK));

				return;
			}

			// The invite is only sent while the trigger object is active; if it is missing or
			// inactive the click does nothing.
			if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				// An expired party cannot be invited to, so the list is asked to refresh instead.
				if(_partyInvenBasic.RemainTime <= 0)
				{
					if(FindObjectManager.instance)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6574),null,MsgBoxType.MSG_SHADOW_OK));

					_objectEventTrigger.SendMessage("RefreshPartyList");
					return;
				}

				_objectEventTrigger.SendMessage("OnPartyInvite",_partyInvenBasic);

				// 쿨타임 시작
				_partyInvenBasic.InviteRefreshCoolTime = PartyRaidData.Data._partyInviteCoolTime;
				// Stops any running countdown first so that two coroutines never write the button
				// text at the same time.
				StopCoroutine("ProcessRefreshCoolTime");
				StartCoroutine("ProcessRefreshCoolTime",PartyRaidData.Data._partyInviteCoolTime);
			}
		}
		else
		{
			// A click on the party the player is already in (a non-zero current index) is ignored.
			if(0 != PartyRaidManager.CurrentPartyIndex && PartyRaidManager.CurrentPartyIndex == _partyInvenBasic.Index)
				return;

			if(_partyInvenBasic.RemainTime <= 0)
			{
				if(FindObjectManager.instance)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6574),null,MsgBoxType.MSG_SHADOW_OK));

				if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
					_objectEventTrigger.SendMessage("RefreshPartyList");

				return;
			}

			if(FindObjectManager.instance)
			{
				PartyInfoWindowType windowType = PartyInfoWindowType.PIWT_JOIN_BEFORE;
				// The history tab opens the window in its after-attack layout; every other
				// non-invite tab uses the before-join layout.
				if(_tabType == PartyListTabType.PLTT_HISTORY)
					windowType = PartyInfoWindowType.PIWT_ATTACK_AFTER;

				FindObjectManager.instance.SetPartyInfoWindow(_partyInvenBasic.Index,(int)windowType);
			}
		}
	}

	public void OnClickGetReward()
	{
		if(_partyInvenBasic == null)
			return;

		_objectEventTrigger.SendMessage("OnRewardRequest",_partyInvenBasic);
	}

	void OnDisable()
	{
		// Stops both countdowns; they start again only when SetData or SetInfoButtonText runs.
		StopAllCoroutines();
	}

	void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	void SetTabType(int _tabType)
	{
		this._tabType = (PartyListTabType)_tabType;
	}

	void SetData(PartyInvenBasic _basic)
	{
		// Runs before the null check, so even SetData(null) stops the old countdown while leaving
		// the row and its previous party as they were.
		StopCoroutine("ProcessRemainTime");

		if(_basic == null)
			return;
		
		_objectEnable.SetActive(true);

		// Must be assigned before the Set* calls below, because each one reads _partyInvenBasic.
		_partyInvenBasic = _basic;
		
		SetDungeonInfo();
		SetPartyName();
		SetProgressBar();
		SetRemainTimeAndButton();
	}

	void SetEmpty()
	{
		// Only hides the row; _partyInvenBasic keeps the last party, so click handlers can still
		// act on it.
		StopAllCoroutines();

		_objectEnable.SetActive(false);
	}

	void SetDungeonInfo()
	{
		_objectLevelName.SendMessage("SetText",LocalTextData.GetLocalText(PartyRaidData.GetDungeonLevelTextCode(_partyInvenBasic.DungeonLevel)));
		_objectLevelName.SendMessage("SetLevelColor",_partyInvenBasic.DungeonLevel);

		PartyRaidBattleBasic basic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
		if(basic != null)
		{
			_objectDungeonIcon.SendMessage("ChangeSpriteByPath",basic._dungeonIconPath);
		}
	}

	void SetPartyName()
	{
		// Any JoinType other than 0 shows the lock icon.
		_objectLockIcon.SetActive(_partyInvenBasic.JoinType != 0);
		_objectPartyName.SendMessage("SetText",LocalTextData.GetLocalText(PartyRaidData.GetPartyNameTextCode(_partyInvenBasic.PartyNameCode)));
		_objectPartyNameSort.SendMessage("Sort");
	}

	void SetProgressBar()
	{
		// ProgressRate is a whole percentage; 75 gives a bar value of 0.75 and the label "75%".
		_uiProgressBar.value = (float)_partyInvenBasic.ProgressRate / 100.0f;		
		_objectProgressRate.SendMessage("SetText",string.Format("{0}%",_partyInvenBasic.ProgressRate));

		PartyRaidRewardState rewardState = (PartyRaidRewardState)_partyInvenBasic.RewardState;
		switch(rewardState)
		{
		case PartyRaidRewardState.PRRS_SUCCESS:
			_objectCompleteSuccess.SetActive(true);
			_objectCompleteSuccess.SendMessage("SetText",LocalTextData.GetLocalText(6543));
			break;
		case PartyRaidRewardState.PRRS_FAIL:
			_objectCompleteFail.SetActive(true);
			_objectCompleteFail.SendMessage("SetText",LocalTextData.GetLocalText(6544));
			break;
		// Any other reward state hides both result labels.
		default:
			_objectCompleteFail.SetActive(false);
			_objectCompleteSuccess.SetActive(false);
			break;
		}
	}

	void SetRemainTimeAndButton()
	{
		// Everything is hidden first, so only the branch taken below decides what is visible.
		_objectRemainTime.SetActive(false);
	
		_objectInfoButton.SetActive(false);
		_objectRewardButton.SetActive(false);

		// A party in the history tab that is still in progress shows only the info button and gets
		// no countdown.
		if(_tabType == PartyListTabType.PLTT_HISTORY && _partyInvenBasic.IsProgress())
		{
			SetInfoButton();
			return;
		}

		int remainSeconds = _partyInvenBasic.RemainTime;
		if(remainSeconds <= 0)
		{
			// An expired party with RewardState 0 gets the reward button and a claim window:
			// RemainTime -600 with _getRewardHour 24 gives -600 + 86400 = 85800 seconds. If
			// RewardState is not 0, remainSeconds stays at or below 0 and ProcessRemainTime only
			// logs a warning.
			if(_partyInvenBasic.RewardState == 0)
			{
				_objectRewardButton.SetActive(true);				
				remainSeconds += (PartyRaidData.Data._getRewardHour * 3600);
			}
		}
		else
		{
			// While time remains, the invite tab and unclaimed parties show the info button; any
			// other case shows the reward button.
			if(_tabType == PartyListTabType.PLTT_INVITE || _partyInvenBasic.RewardState == 0)
				SetInfoButton();
			else
				_objectRewardButton.SetActive(true);
		}

		StartCoroutine("ProcessRemainTime",remainSeconds);
	}

	void SetInfoButtonText()
	{
		// On the invite tab the button text is either a cooldown countdown, resumed from the value
		// stored on the party, or the ready text.
		if(_tabType == PartyListTabType.PLTT_INVITE)
		{
			if(_partyInvenBasic.InviteRefreshCoolTime > 0)
			{
				StopCoroutine("ProcessRefreshCoolTime");
				StartCoroutine("ProcessRefreshCoolTime",_partyInvenBasic.InviteRefreshCoolTime);
			}
			else
				_objectButtonText.SendMessage("SetText",LocalTextData.GetLocalText(6558));
		}
		else
			_objectButtonText.SendMessage("SetText",LocalTextData.GetLocalText(6527));
	}

	/// <summary>
	/// Shows the seconds left followed by local text 8, once per second; a start value of 3 shows
	/// 3, 2 and 1, then the ready text after three seconds. A value of 0 or less sets the ready
	/// text at once.
	/// </summary>
	IEnumerator ProcessRefreshCoolTime(int _seconds)
	{
		StringBuilder _sb = new StringBuilder();

		while(_seconds > 0)
		{
			_sb.Length = 0;
			_sb.Append(_seconds.ToString()).Append(LocalTextData.GetLocalText(8));

			_objectButtonText.SendMessage("SetText",_sb.ToString());

			yield return new WaitForSeconds(1.0f);

			_seconds--;
		}

		_objectButtonText.SendMessage("SetText",LocalTextData.GetLocalText(6558));
	}

	void SetMemberCount()
	{
		_objectMemberCount.SendMessage("SetText",string.Format("{0}/{1}",_partyInvenBasic.CurrentMemberCount,_partyInvenBasic.MaxMemberCount));
	}

	void SetInfoButton()
	{
		_objectInfoButton.SetActive(true);
		SetMemberCount();
		SetInfoButtonText();		
	}

	/// <summary>
	/// The hour, minute and second parts are worked out once and then counted down together with
	/// the total, so GameUtil is not called again on each tick.
	/// </summary>
	IEnumerator ProcessRemainTime(int _remainSeconds)
	{
		if(_remainSeconds <= 0)
		{
			GameUtil.LogWarning("ProcessRemainTime _remainSeconds <= 0");
			yield break;
		}

		int _sec = 0;
		int _min = 0;
		int _hour = 0;
		StringBuilder _sb = new StringBuilder();
		// Negative parts from GameUtil are clamped to 0.
		_hour = GameUtil.GetRemainHour(_remainSeconds);
		if(_hour <= 0)
			_hour = 0;

		_min = GameUtil.GetRemainMin(_remainSeconds);
		if(_min <= 0)
			_min = 0;
		
		_sec = GameUtil.GetRemainSec(_remainSeconds);
		if(_sec <= 0)
			_sec = 0;
		
		_objectRemainTime.SetActive(true);

		while(_remainSeconds > 0)
		{
			_sb.Length = 0;
			_sb.Append(LocalTextData.GetLocalText(6546)).Append(" ");
			// Seconds are never shown. Hours and minutes appear only when positive, and local text
			// 1418 takes their place when both are 0.
			if(_hour > 0)
				_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));					
			
			if(_min > 0)
				_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
			else if(_hour <= 0)
				_sb.Append(LocalTextData.GetLocalText(1418));

			_objectRemainTime.SendMessage("SetText",_sb.ToString());
						
			yield return new WaitForSeconds(1.0f);
			_remainSeconds--;
			_sec--;
			
			// A borrow ripples upward: if the split starts at 1 h 0 m 0 s, one tick makes _sec -1,
			// which becomes 59 with _min -1, which becomes 59 with _hour 0, so the label changes
			// to 59 minutes.
			if(_sec < 0)
			{
				_sec += 60;
				_min--;
				
				if(_min < 0)
				{
					_min += 60;
					_hour--;
				}
			}
		}
	}
}
