using System;

/// <summary>
/// Accepts a waiting applicant: on success the applicant moves from the guild's waiting list to its
/// members. An applicant who withdrew or joined another guild only leaves the waiting list.
/// </summary>
public class GuildRegisterRequestAgree : WebRequestBasic
{
	private uint _guildIndex;
	private uint _userIndex;

	public GuildRegisterRequestAgree(uint _gIndex, uint _uIndex, RequestCompleteDelegate _onDelegate)
		: base("guildRegisterAgree", _onDelegate)
	{
		_guildIndex = _gIndex;
		_userIndex = _uIndex;
		_requestJson.AddField("guild_index", _guildIndex.ToString());
		_requestJson.AddField("user_index", _userIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		GuildHomeBasic homeBasic = GuildManager.GetGuildHomeByIndex(_guildIndex);
		GuildMemberBasic waitingBasic = homeBasic != null ? homeBasic.GetWaitingMemberByIndex(_userIndex) : null;
		switch (result)
		{
		case 0:
			if (waitingBasic != null)
			{
				waitingBasic.SetMemberType(GuildMemberPosition.GMP_MEMBER);
				homeBasic.InsertMemberBasicList(waitingBasic);
				homeBasic.RemoveWaitingMemberBasicList(waitingBasic);
			}
			break;
		case (int)GuildRegisterRequestAgreeResult.CANCEL_REGISTER:
		case (int)GuildRegisterRequestAgreeResult.ALREADY_GUILD_MEMBER:
			if (waitingBasic != null)
				homeBasic.RemoveWaitingMemberBasicList(waitingBasic);
			break;
		}
		return RequestComplete(result);
	}
}
