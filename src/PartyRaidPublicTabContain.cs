/*
 * Drives the public party tab: refreshing, searching by nickname, quick join, and opening the
 * settings and create windows. A refresh or tab selection requests page 0 of the public list. When
 * that completes, the item grid is rebuilt, the cooldown stored on PartyRaidManager starts, and
 * the player sees either an exit notice or their current party. While that cooldown is above zero,
 * refresh is refused and selecting the tab redraws the cached list instead of asking the server.
 * The refresh button label counts down once per second.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class PartyRaidPublicTabContain : MonoBehaviour
{
	public GameObject _objectItemGrid;

	public GameObject _objectSettingWindow;

	public GameObject _objectCreateWindow;

	public UIInput _input;

	public UILabel _findID;

	public GameObject _objectRefreshButtonText;

	/// <summary>
	/// Last search text read from the label; the placeholder text counts as empty.
	/// </summary>
	private string _value;

	public void OnClickSetting()
	{
		_objectSettingWindow.SetActive(value: true);
		_objectSettingWindow.SendMessage("SetWindow");
	}

	public void OnClickRefresh()
	{
		if (PartyRaidManager.RefreshCoolTime > 0)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2200)));
			}
		}
		else
		{
			ClearUserNameInput();
			PartyDataListRequest();
		}
	}

	public void OnClickCreateParty()
	{
		_objectCreateWindow.SetActive(value: true);
		_objectCreateWindow.SendMessage("SetWindow");
	}

	public void OnClickQuickJoinParty()
	{
		// Quick join does nothing while the player already has a party.
		if (PartyRaidManager.CurrentPartyIndex != 0)
		{
			return;
		}
		// With no daily raid plays left, a message is shown instead of sending the request.
		if (UserDataManager.DailyData.GetPartyRaidPlayCount() <= 0)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6542), null, MsgBoxType.MSG_SHADOW_OK));
			}
		}
		else
		{
			WebServerModule.instance.Request(new PartyRaidQuickJoinRequest(OnCompleteQuickJoinRequest));
		}
	}

	public void OnClickSearch()
	{
		_value = _findID.text;
		// The label holds the placeholder set by ClearUserNameInput, so that exact text is treated
		// as no input.
		if (_value == LocalTextData.GetLocalText(1014)) _value = string.Empty;
		if (_value == null || _value == string.Empty)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1032)));
			}
		}
		else if (_value.Length < GameDefaultData._nickNameMinimumCount || _value.Length > GameDefaultData._nickNameMaximumCount)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(66)));
			}
		}
		else
		{
			// Only NC_OK sends the search; the other two listed results show their own messages,
			// and any other result does nothing.
			switch (ChatInfoData.GetNickNameCheck(_value))
			{
			case NickCheck.NC_OK:
				WebServerModule.instance.Request(new PartyRaidUserNameSerachRequest(_value, OnCompleteUserSearchRequest));
				break;
			case NickCheck.NC_KOR_JAMO:
				if ((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(67)));
				}
				break;
			case NickCheck.NC_SPECIAL_STRING:
				if ((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(68)));
				}
				break;
			}
		}
	}

	private void OnDisable()
	{
		ClearUserNameInput();
	}

	/// <summary>
	/// Counts down a local copy of the seconds and leaves PartyRaidManager.RefreshCoolTime
	/// unchanged; e.g. 3 shows 3, 2, 1 with a unit suffix, then the refresh label.
	/// </summary>
	private IEnumerator ProcessRefreshCoolTime(int _seconds)
	{
		StringBuilder _sb = new StringBuilder();
		while (_seconds > 0)
		{
			_sb.Length = 0;
			_sb.Append(_seconds.ToString()).Append(LocalTextData.GetLocalText(8));
			_objectRefreshButtonText.SendMessage("SetText", _sb.ToString());
			yield return new WaitForSeconds(1f);
			_seconds--;
		}
		_objectRefreshButtonText.SendMessage("SetText", LocalTextData.GetLocalText(6519));
	}

	private void PartyDataListRequest()
	{
		GameUtil.LogWarning("PartyDataListRequest");
		WebServerModule.instance.Request(new PartyRaidDataListRequest(0, false, OnCompletePartyListRequest));
	}

	private void OnCompletePartyListRequest()
	{
		SetPartyList();
		// The cooldown is set only in this completion callback, so it starts once the list has
		// arrived.
		PartyRaidManager.RefreshCoolTime = PartyRaidData.Data._partyListRefreshCoolTime;
		SetRefreshCoolTime();
		ShowMyParty();
	}

	private void SetRefreshCoolTime()
	{
		// Stopping by name first keeps two countdowns from running at once; this works because the
		// coroutine is also started by name.
		StopCoroutine("ProcessRefreshCoolTime");
		StartCoroutine("ProcessRefreshCoolTime", PartyRaidManager.RefreshCoolTime);
	}

	private void OnCompleteQuickJoinRequest()
	{
		// Looks up the joined party by the current index; if none is found, nothing opens.
		PartyInvenBasic myPartyInvenBasic = PartyRaidManager.GetMyPartyInvenBasic(PartyRaidManager.CurrentPartyIndex);
		if (myPartyInvenBasic != null && (bool)FindObjectManager.instance)
		{
			FindObjectManager.instance.SetPartyInfoWindow(myPartyInvenBasic.Index, 3);
		}
	}

	private void OnCompleteUserSearchRequest()
	{
		SetPartyList();
	}

	private void SetPartyList()
	{
		_objectItemGrid.SendMessage("Initialize", GameUtil.ParseInt(0));
	}

	private void ShowMyParty()
	{
		// The exit flag is used once: a single notice, then cleared so the next refresh opens the
		// current party instead.
		if (PartyRaidManager.IsPartyExit)
		{
			PartyRaidManager.IsPartyExit = false;
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6694), null, MsgBoxType.MSG_SHADOW_OK));
			}
		}
		else
		{
			CheckCurrentParty();
		}
	}

	private void CheckCurrentParty()
	{
		if (PartyRaidManager.CurrentPartyIndex != 0 && (bool)FindObjectManager.instance)
		{
			FindObjectManager.instance.SetPartyInfoWindow(PartyRaidManager.CurrentPartyIndex, 3);
		}
	}

	private void SelectWindow()
	{
		// During the cooldown, the tab redraws the list the manager already holds and resumes the
		// countdown from the seconds remaining.
		if (PartyRaidManager.RefreshCoolTime > 0)
		{
			SetPartyList();
			SetRefreshCoolTime();
		}
		else
		{
			PartyDataListRequest();
		}
	}

	private void UnSelectWindow()
	{
		ClearUserNameInput();
	}

	private void ClearUserNameInput()
	{
		// Empties the input and restores the placeholder in the label; runs on refresh, on leaving
		// the tab and on disable.
		_input.value = string.Empty;
		_findID.text = LocalTextData.GetLocalText(1014);
	}
}
