/*
 * Registers a cheer of one type on a tournament player, sending the owner index and group index.
 * On 0 it adds the cheer locally from the held player data and completes. Codes 1 and 2 send
 * OnRequestFailed to an active trigger, and codes 3 to 8 show localized message boxes. All of
 * these return without completing. Any other code reaches RequestComplete.
 */
using System;
using UnityEngine;

public class ArenaTournamentCheerRequest : WebRequestBasic
{
	private int _cheerType;

	/// <summary>
	/// The player info supplies the group index, owner index and name for the local cheer added on
	/// success.
	/// </summary>
	private ArenaTournamentPlayerInfo _playerInfo;

	private GameObject _objectEventTrigger;

	public ArenaTournamentCheerRequest(GameObject _objectEventTrigger, int _cheerType, ArenaTournamentPlayerInfo _playerInfo, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentCheer", _onDelegate)
	{
		this._cheerType = _cheerType;
		this._playerInfo = _playerInfo;
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("cheer_type", _cheerType.ToString());
		_requestJson.AddField("target_owner_index", _playerInfo.OwnerIndex.ToString());
		// The group index lets the server place the cheer in the player's group; the cancel
		// request does not send it.
		_requestJson.AddField("group_index", _playerInfo.GroupIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// A new cheer starts with advance status 0 and uses the name held locally, not one
			// from the server.
			ArenaTournamentManager.AddCheerInfo(_playerInfo.GroupIndex, _playerInfo.OwnerIndex, _playerInfo.Name, 0, _cheerType);
			break;
		case 1:
		case 2:
			// An inactive or destroyed trigger gets no message, and the failure still returns its
			// code.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		// Codes 3, 5, 6 and 7 share one message. Codes 4 and 8 have their own.
		case 3:
		case 5:
		case 6:
		case 7:
			// With no FindObjectManager, the user sees nothing for these codes.
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1951), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 4:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1952), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 8:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1953), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		}
		// Reached by 0 and by codes outside 1 to 8.
		return RequestComplete(result);
	}
}
