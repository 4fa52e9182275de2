/*
 * Claims a recovery reward for one event and one character inventory entry. On success the event
 * index is recorded, that character's skill level is set to 0, and a mail inventory request is
 * sent from the last known mail index. Codes 1 to 3 show a timed message. Every code, including
 * unknown ones, ends in RequestComplete.
 */
using System;
using UnityEngine;

public class RecoveryRewardRequest : WebRequestBasic
{
	private uint _createIndex, _charInvenIndex;

	public RecoveryRewardRequest(uint _eventIndex, uint _charIndex, RequestCompleteDelegate _onDelegate) : base("recoveryReward", _onDelegate)
	{
		_createIndex    = _eventIndex;
		_charInvenIndex = _charIndex;

		this._requestJson.AddField("create_index", _createIndex.ToString());
		this._requestJson.AddField("inven_index", _charInvenIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		switch (requestResult)
		{
		case REQUEST_RESULT_SUCCESS:
			RecoveryRewardManager.InsertRecoveryEventData(this._createIndex);
			CharInvenManager.GetCharInvenByIndex(_charInvenIndex).SetSkillLevel(0);

            //캐릭터 정보가 사라지므로 획득했던 정보는 우편으로 복구
            WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex()));

            break;
		case (int)RecoveryRewardType.RRT_GETREWARD:
			if (FindObjectManager.instance != null)
			{
                // Message boxes here use MSG_TIMECLOSE with 1.5 seconds, so they close on their
                // own.
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6762), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE));
            }
			break;
		case (int)RecoveryRewardType.RRT_TIMELIMIT:
			if (FindObjectManager.instance != null)
			{
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6760), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE));
            }
            break;
		case (int)RecoveryRewardType.RRT_NOTSKILL_LEVEL:
			if (FindObjectManager.instance != null)
			{
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6763), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE));
            }
            break;
		}
		return base.RequestComplete(requestResult);
	}

	/// <summary>
	/// Result codes of this request: RRT_GETREWARD is 1, and the next two follow implicitly as 2
	/// and 3.
	/// </summary>
	private enum RecoveryRewardType
	{
		RRT_GETREWARD = 1,
		RRT_TIMELIMIT,
		RRT_NOTSKILL_LEVEL
	}
}
