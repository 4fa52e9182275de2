/*
 * Asks the server to make the character at the given inventory index the leader. On success it
 * reads the old and new leader entries, switches the leader and passes both entries to
 * IssueUpdateProc as a character state update. It then sets UserDataManager.LeaderCharChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnerLeaderCharUpdate : WebRequestBasic
{
	private uint _leaderInvenIndex;

	public OwnerLeaderCharUpdate(uint _charInvenIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate = null) : base("updateLeaderChar", _onDelegate)
	{
		this._leaderInvenIndex = _charInvenIndex;
		this._requestJson.AddField("inven_index", this._leaderInvenIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		// The leader is switched locally only when the server accepts the change.
		int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return base.RequestComplete(result);
		}
		List<IssueProcCharData> list = new List<IssueProcCharData>();
		// The old leader must be read before SetLeaderChar overwrites it; otherwise both lookups
		// would return the new leader.
		CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(UserDataManager.UserData.GetLeaderChar());
		CharInvenBasic charInvenByIndex2 = CharInvenManager.GetCharInvenByIndex(this._leaderInvenIndex);
		UserDataManager.UserData.SetLeaderChar(this._leaderInvenIndex);
		// A missing entry is skipped, so the list holds zero, one or two characters. Choosing the
		// current leader adds the same character twice.
		if (charInvenByIndex != null)
		{
			list.Add(new IssueProcCharData(charInvenByIndex.GetIndex(), charInvenByIndex.GetStar(), charInvenByIndex.GetUniqueCode()));
		}
		if (charInvenByIndex2 != null)
		{
			list.Add(new IssueProcCharData(charInvenByIndex2.GetIndex(), charInvenByIndex2.GetStar(), charInvenByIndex2.GetUniqueCode()));
		}
		if (IssueUpdateProc.instance)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_STATE_UPDATE, IssueUpdateStateType.NONE, list));
		}
		UserDataManager.LeaderCharChange = true;
		return base.RequestComplete(result);
	}
}
