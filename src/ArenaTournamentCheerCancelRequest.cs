/*
 * Asks the server to cancel one cheer type on a tournament player, identified by owner index. On 0
 * it removes the local cheer by the player's group index and type, then completes. Codes 1 and 2
 * notify the trigger with OnRequestFailed, and codes 3 to 7 show localized message boxes. These
 * all return without completing. A code outside 0 to 7 falls through to RequestComplete.
 */
using System;
using UnityEngine;

public class ArenaTournamentCheerCancelRequest : WebRequestBasic
{
	private int _cheerType;

	/// <summary>
	/// The player is kept so a success can find the cheer by its GroupIndex, which the request does
	/// not send.
	/// </summary>
	private ArenaTournamentPlayerInfo _playerInfo;

	private GameObject _objectEventTrigger;

	public ArenaTournamentCheerCancelRequest(GameObject _objectEventTrigger, int _cheerType, ArenaTournamentPlayerInfo _playerInfo, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentCheerCancel", _onDelegate)
	{
		this._cheerType = _cheerType;
		this._playerInfo = _playerInfo;
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("cheer_type", _cheerType.ToString());
		_requestJson.AddField("target_owner_index", _playerInfo.OwnerIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// The local cheer is removed only after the server confirms.
			ArenaTournamentManager.RemoveCheerInfo(_playerInfo.GroupIndex, _cheerType);
			break;
		case 1:
		case 2:
			// Failure is sent only to an active trigger, since SendMessage needs a live receiver.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		// Codes 3, 5 and 6 share one message, while 4 and 7 each have their own. None of them
		// completes the request.
		case 3:
		case 5:
		case 6:
			// Without a FindObjectManager the message is dropped, and the code is still returned.
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1954), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 4:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1952), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 7:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1955), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		}
		// Reached by 0 and by any code the switch does not list.
		return RequestComplete(result);
	}
}
