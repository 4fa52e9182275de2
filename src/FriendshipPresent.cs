using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends gifts to a list of friends, then updates gift timers and the mission from per-friend
/// states.
/// </summary>
public class FriendshipPresent : WebRequestBasic
{
	/// <summary>
	/// When true, the per-friend message boxes are suppressed so a bulk send raises no popups.
	/// </summary>
	private bool _allFriendPresent = true;

	private List<uint> _friendIndexList = new List<uint>();

	public FriendshipPresent(bool _all, List<FriendDataBasic> _list, RequestCompleteDelegate _onDelegate)
		: base("friendshipPresent", _onDelegate)
	{
		_allFriendPresent = _all;
		JSONObject jSONObject = new JSONObject();
		for (int i = 0; i < _list.Count; i++)
		{
			// The list keeps inventory indexes; each reply row is matched back to it by the same
			// index.
			_friendIndexList.Add(_list[i].GetIndex());
			JSONObject jSONObject2 = new JSONObject();
			jSONObject2.AddField("inven_index", _list[i].GetIndex().ToString());
			// GetPlayerInfoData must be non-null for every listed friend, or building the request
			// fails.
			jSONObject2.AddField("friend_index", _list[i].GetPlayerInfoData().GetUserIndex().ToString());
			jSONObject.AddField(i.ToString(), jSONObject2);
		}
		// list_count is sent next to the keys 0..n-1 so the server knows how many entries to read.
		jSONObject.AddField("list_count", _list.Count.ToString());
		_requestJson.AddField("friend_list", jSONObject);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return RequestComplete(num);
		}
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		for (num2 = 0; num2 < _json.Count; num2++)
		{
			JSONObject jSONObject = _json[num2];
			if (jSONObject.GetField("inven_index") == null)
			{
				continue;
			}
			num3 = 0;
			for (num4 = _friendIndexList.Count; num3 < num4; num3++)
			{
				if (_friendIndexList[num3] == uint.Parse(GetJsonToString(jSONObject, "inven_index")))
				{
					int num5 = int.Parse(GetJsonToString(jSONObject, "state"));
					// State 1 removes the friend locally; state 2 only shows a message.
					if (num5 == 1)
					{
						FriendManager.DeleteFriendList(_friendIndexList[num3]);
					}
					// Every friend returned in the reply is dropped from the pending list,
					// whatever its state, so it gets no gift timer reset or mission credit.
					_friendIndexList.Remove(_friendIndexList[num3]);
					if (!_allFriendPresent)
					{
						if (num5 == 1)
						{
							if (FindObjectManager.instance != null)
							{
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1046), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
							}
						}
						else if (num5 == 2 && FindObjectManager.instance != null)
						{
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1109), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						}
					}
					// Leaving the loop here matters because the list was just changed during
					// iteration.
					break;
				}
			}
		}
		// Friends not returned in the reply count as gifted: with 5 sent and 2 returned, 3 timers
		// reset and mission 19 gains 3.
		if (_friendIndexList.Count > 0)
		{
			num2 = 0;
			for (num4 = _friendIndexList.Count; num2 < num4; num2++)
			{
				FriendDataBasic myFriendByIndex = FriendManager.GetMyFriendByIndex(_friendIndexList[num2]);
				if (myFriendByIndex != null)
				{
					myFriendByIndex.InitGiftSeconds();
				}
				else
				{
					Debug.LogWarning("FriendshipPresent Complete _friendIndexList Index Basic null - " + _friendIndexList[num2]);
				}
			}
			MissionManager.CompleteMission(19, 0, _friendIndexList.Count);
		}
		return RequestComplete(num);
	}
}
