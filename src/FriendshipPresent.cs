/*
 * Sends gifts to a list of friends through "friendshipPresent" and reconciles the reply. The
 * constructor encodes each friend under its position key ("0", "1", ...) with a list_count, and
 * records each friend's inven index in _friendIndexList. During parsing, each reply row carrying
 * an inven_index is matched to a recorded index and removed from the list; state 1 also deletes
 * that friend. The indices left after that are treated as delivered: their gift timers reset and
 * mission 19 advances by their count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendshipPresent : WebRequestBasic
{
	/// <summary>
	/// When false, states 1 and 2 in the reply each show a message; when true, they stay silent.
	/// </summary>
	private bool _allFriendPresent = true;

	/// <summary>
	/// Holds inven indices, not user indices, and shrinks while parsing until it contains only
	/// friends with no reply row.
	/// </summary>
	private List<uint> _friendIndexList = new List<uint>();

	public FriendshipPresent(bool _all, List<FriendDataBasic> _list, RequestCompleteDelegate _onDelegate)
		: base("friendshipPresent", _onDelegate)
	{
		_allFriendPresent = _all;
		JSONObject jsonFriendList = new JSONObject();
		for (int i = 0; i < _list.Count; i++)
		{
			_friendIndexList.Add(_list[i].GetIndex());
			JSONObject jsonFriend = new JSONObject();
			jsonFriend.AddField("inven_index", _list[i].GetIndex().ToString());
			jsonFriend.AddField("friend_index", _list[i].GetPlayerInfoData().GetUserIndex().ToString());
			// For two friends the payload has keys "0" and "1" plus list_count "2".
			jsonFriendList.AddField(i.ToString(), jsonFriend);
		}
		jsonFriendList.AddField("list_count", _list.Count.ToString());
		_requestJson.AddField("friend_list", jsonFriendList);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		int i = 0;
		int j = 0;
		int friendCount = 0;
		for (i = 0; i < _json.Count; i++)
		{
			JSONObject jsonRow = _json[i];
			if (jsonRow.GetField("inven_index") == null)
			{
				continue;
			}
			j = 0;
			for (friendCount = _friendIndexList.Count; j < friendCount; j++)
			{
				if (_friendIndexList[j] == uint.Parse(GetJsonToString(jsonRow, "inven_index")))
				{
					int state = int.Parse(GetJsonToString(jsonRow, "state"));
					if (state == 1)
					{
						// State 1 removes the friend locally. Every matched row, whatever its
						// state, is taken out of the pending list on the next line.
						FriendManager.DeleteFriendList(_friendIndexList[j]);
					}
					// The inner loop breaks right after this removal, so its cached friendCount is
					// never used on the shortened list.
					_friendIndexList.Remove(_friendIndexList[j]);
					if (!_allFriendPresent)
					{
						if (state == 1)
						{
							if (FindObjectManager.instance != null)
							{
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1046), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
							}
						}
						else if (state == 2 && FindObjectManager.instance != null)
						{
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1109), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						}
					}
					break;
				}
			}
		}
		// Example: three friends sent and one reply row matched leaves two indices, which get
		// InitGiftSeconds and count 2 toward the mission.
		if (_friendIndexList.Count > 0)
		{
			i = 0;
			for (friendCount = _friendIndexList.Count; i < friendCount; i++)
			{
				FriendDataBasic myFriendByIndex = FriendManager.GetMyFriendByIndex(_friendIndexList[i]);
				if (myFriendByIndex != null)
				{
					myFriendByIndex.InitGiftSeconds();
				}
				else
				{
					Debug.LogWarning("FriendshipPresent Complete _friendIndexList Index Basic null - " + _friendIndexList[i]);
				}
			}
			MissionManager.CompleteMission(19, 0, _friendIndexList.Count);
		}
		return RequestComplete(result);
	}
}
