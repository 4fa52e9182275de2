/*
 * Transfers skill level from one character to another, paid for either with a transmission ticket
 * or with jewels. On success both characters take their new skill levels from the response and the
 * payment is charged locally. An update notice built from the characters' earlier state is sent,
 * and CompleteMission is called with id 75 and a count of 1. Codes 1 to 5 each show their own
 * localized message, send "OnResultFail" to the given object and return without RequestComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillTransmissionRequest : WebRequestBasic
{
	private uint _transferCharIndex;

	private uint _reciverCharIndex;

	/// <summary>
	/// A ticket index of 0 means no ticket was used, and jewels are charged instead.
	/// </summary>
	private uint _transmissionTicketindex;

	/// <summary>
	/// Holds the jewel cost and limit field used when paying without a ticket. It may be null, in
	/// which case nothing is charged for a ticketless transfer.
	/// </summary>
	private CharSkillTransmissionBasic _skillTramsmissionBasic;

	private GameObject _obj;

	public SkillTransmissionRequest(uint _transferCharIndex, uint _reciverCharIndex, uint _transmissionTicketindex, CharSkillTransmissionBasic _basic, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("transferSkill", _onDelegate)
	{
		_obj = _object;
		_skillTramsmissionBasic = _basic;
		this._transferCharIndex = _transferCharIndex;
		this._reciverCharIndex = _reciverCharIndex;
		this._transmissionTicketindex = _transmissionTicketindex;
		_requestJson.AddField("transfer_char_index", this._transferCharIndex.ToString());
		_requestJson.AddField("receiver_char_index", this._reciverCharIndex.ToString());
		_requestJson.AddField("item_index", this._transmissionTicketindex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			List<IssueProcCharData> issueCharList = new List<IssueProcCharData>();
			CharInvenBasic transferCharInven = CharInvenManager.GetCharInvenByIndex(_transferCharIndex);
			CharInvenBasic receiverCharInven = CharInvenManager.GetCharInvenByIndex(_reciverCharIndex);
			// Both characters are read for the update notice before their skill levels change, so
			// the notice carries the earlier star and code. A character that is not found is
			// left out of the notice.
			if (transferCharInven != null)
			{
				issueCharList.Add(new IssueProcCharData(transferCharInven.GetIndex(), transferCharInven.GetStar(), transferCharInven.GetUniqueCode()));
			}
			if (receiverCharInven != null)
			{
				issueCharList.Add(new IssueProcCharData(receiverCharInven.GetIndex(), receiverCharInven.GetStar(), receiverCharInven.GetUniqueCode()));
			}
			// Skill levels change only when both characters are found; if either is missing, both
			// stay unchanged.
			if (transferCharInven != null && receiverCharInven != null)
			{
				transferCharInven.SetSkillLevel(int.Parse(GetJsonToString(_json, "transfer_skill_level")));
				receiverCharInven.SetSkillLevel(int.Parse(GetJsonToString(_json, "receiver_skill_level")));
				CharInvenManager.CheckCollectionUpdate(receiverCharInven.GetIndex(), 6);
			}
			// Without a ticket, and when transmission data was given, the transfer counts against
			// its limit field and the jewel cost is subtracted.
			if (_skillTramsmissionBasic != null && _transmissionTicketindex == 0)
			{
				ShopBuyLimitManager.AddLimitData(_skillTramsmissionBasic._goodsLimitCountField, 1);
				UserDataManager.UserData.AddJewelryByClient(-_skillTramsmissionBasic._transmissionJewelyCount);
			}
			// With a ticket, the ticket's inventory entry is found by its index and its code is
			// passed to AddInvenByClient with 1 and -1.
			if (_transmissionTicketindex != 0)
			{
				ItemInvenBasic itemInvenByIndex = ItemInvenManager.GetItemInvenByIndex(_transmissionTicketindex);
				ItemInvenManager.AddInvenByClient(itemInvenByIndex.GetCode(), 1, -1);
			}
			// The notice is skipped when no IssueUpdateProc instance exists.
			if ((bool)IssueUpdateProc.instance)
			{
				IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_SKILL_TRANSMISSION, IssueUpdateStateType.NONE, issueCharList));
			}
			MissionManager.CompleteMission(75, 0, 1);
			break;
		}
		// Cases 1 to 5 differ only in the localized text they show.
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(170), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			if ((bool)_obj)
			{
				_obj.SendMessage("OnResultFail");
			}
			return result;
		case 2:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1741), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			if ((bool)_obj)
			{
				_obj.SendMessage("OnResultFail");
			}
			return result;
		case 3:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1735), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			if ((bool)_obj)
			{
				_obj.SendMessage("OnResultFail");
			}
			return result;
		case 4:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1742), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			if ((bool)_obj)
			{
				_obj.SendMessage("OnResultFail");
			}
			return result;
		case 5:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1762), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			if ((bool)_obj)
			{
				_obj.SendMessage("OnResultFail");
			}
			return result;
		}
		// Result 0 and any unlisted code reach RequestComplete.
		return RequestComplete(result);
	}
}
