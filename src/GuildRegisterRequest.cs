using System;
using UnityEngine;

/// <summary>
/// Joins a guild (type 0 free, 2 by invitation) or applies to one (type 1). Result 0 means the
/// player joined and REGISTER_OK that the application was filed; the window is told which.
/// </summary>
public class GuildRegisterRequest : WebRequestBasic
{
	private uint _guildIndex;
	private GameObject _objectWindow;

	public GuildRegisterRequest(int _type, uint _index, GameObject _object, RequestCompleteDelegate _onDelegate = null)
		: base("guildRegister", _onDelegate)
	{
		_guildIndex = _index;
		_objectWindow = _object;
		_requestJson.AddField("register_type", _type.ToString());
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			GuildManager.SetMyGuildIndex(_guildIndex);
			GuildManager.ClearPendingGuild();
			GuildManager.RemoveInvitationGuild(_guildIndex);
			if (_objectWindow != null)
				_objectWindow.SendMessage("RegisterFreeResult");
			break;
		case (int)GuildRegisterRequestResult.REGISTER_OK:
		{
			GuildHomeBasic homeBasic = GuildManager.GetGuildHomeByIndex(_guildIndex);
			if (homeBasic != null)
				homeBasic.SetRequestSec(0);
			if (!GuildManager.isPendingGuild(_guildIndex))
				GuildManager.GetPendingGuildList().Add(_guildIndex);
			if (_objectWindow != null)
				_objectWindow.SendMessage("RegisterRequetResult");
			break;
		}
		default:
			GameUtil.Log("GuildRegisterRequest Result : " + (GuildRegisterRequestResult)result);
			return result;
		}
		return RequestComplete(result);
	}
}
