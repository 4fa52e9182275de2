using System;
using UnityEngine;

/// <summary>
/// Creates a guild. On success the new guild becomes the player's own, pending applications are
/// dropped and the creation gold is taken; failures show their message.
/// </summary>
public class GuildCreateRequest : WebRequestBasic
{
	private string _name;
	private string _introduction;
	private int _admissionType;
	private int _mark;

	public GuildCreateRequest(string _guildName, string _guildIntroduction, int _type, int _markIndex, RequestCompleteDelegate _onDelegate)
		: base("guildCreate", _onDelegate)
	{
		_name = _guildName;
		_introduction = _guildIntroduction;
		_admissionType = _type;
		_mark = _markIndex;
		_requestJson.AddField("guild_name", _name);
		_requestJson.AddField("guild_info", _introduction);
		_requestJson.AddField("guild_type", _admissionType.ToString());
		_requestJson.AddField("guild_mark", _mark.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			uint guildIndex = Convert.ToUInt32(GetJsonToString(_json, "guild_index"));
			GuildManager.InsertGuildHome(new GuildHomeBasic(guildIndex, _name, _introduction.Replace("<En>", "\n"), string.Empty, _admissionType, _mark, 1, 0), true);
			GuildManager.GetGuildMyInfoPlayerPrefs().SetGuildIndex(guildIndex);
			GuildManager.ClearPendingGuild();
			UserDataManager.UserData.SetGold(UserDataManager.UserData.GetGold() - GuildInfoData.GetInfo()._guildCreateGold);
			break;
		}
		case (int)GuildCreateRequestResult.CREATE_GOLD_FAILED:
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
			return result;
		default:
			// Other failures (name taken, already a member, stage limit) are only logged and
			// return without RequestComplete, so the window keeps its input.
			GameUtil.Log("GuildCreateRequest Result : " + (GuildCreateRequestResult)result);
			return result;
		}
		return RequestComplete(result);
	}
}
