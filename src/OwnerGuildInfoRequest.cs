/*
 * Fetches the player's guild and syncs GuildManager with the answer. On 0 it reads the guild
 * fields, turns "<En>" markers into newlines and logs them. It then stores the guild home, saves
 * the index in prefs, clears the pending guild and raises the notice flag when the info or
 * announcement differs from the saved copy. On 1 the player is treated as guildless and guild
 * state is reset. The _isRegame flag is cleared for every result before RequestComplete.
 */
using System;
using UnityEngine;

public class OwnerGuildInfoRequest : WebRequestBasic
{
	public OwnerGuildInfoRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate = null) : base("ownerGuildInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			uint guildIndex = Convert.ToUInt32(base.GetJsonToString(_json, "guild_index"));
			string guildName = base.GetJsonToString(_json, "guild_name");
			string guildInfo = base.GetJsonToString(_json, "guild_info");
			string guildAnnounce = base.GetJsonToString(_json, "guild_announce");
			int type = Convert.ToInt32(base.GetJsonToString(_json, "guild_type"));
			int mark = Convert.ToInt32(base.GetJsonToString(_json, "guild_mark"));
			int lv = Convert.ToInt32(base.GetJsonToString(_json, "guild_level"));
			int guild_expert = Convert.ToInt32(base.GetJsonToString(_json, "guild_expert"));
			// The conversion happens before logging and before IsChangeNoti, so the comparison
			// sees the converted text.
			guildInfo = guildInfo.Replace("<En>", "\n");
			guildAnnounce = guildAnnounce.Replace("<En>", "\n");
			GameUtil.Log(string.Concat(new object[]
			{
				"OwnerGuildInfoRequest : ",
				guildIndex,
				", ",
				guildName,
				", ",
				guildInfo,
				", ",
				guildAnnounce,
				", ",
				type,
				", ",
				mark,
				", ",
				lv,
				", ",
				guild_expert
			}));
			GuildManager.InsertGuildHome(new GuildHomeBasic(guildIndex, guildName, guildInfo, guildAnnounce, type, mark, lv, guild_expert), true);
			GuildManager.GetGuildMyInfoPlayerPrefs().SetGuildIndex(guildIndex);
			GuildManager.ClearPendingGuild();
			GuildManager.SetNewNotiIssue(GuildManager.GetGuildMyInfoPlayerPrefs().IsChangeNoti(guildInfo, guildAnnounce));
			break;
		}
		case 1:
			// The leave message appears only when a guild index was stored, meaning the player had
			// a guild before this answer.
			if (GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() != 0u)
			{
				GuildHomeBasic guildHomeByIndex = GuildManager.GetGuildHomeByIndex(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex());
				if (guildHomeByIndex != null)
				{
					// The player is removed from the cached member list of the previously stored
					// guild, if that guild is still cached.
					guildHomeByIndex.RemoveMemberBasicList(UserDataManager.UserData.GetUserIndex());
				}
				if (FindObjectManager.instance != null)
				{
					MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(2599), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
					FindObjectManager.instance.SetMessageBox(messageBox);
				}
			}
			GuildManager.InitGuild();
			if (FindObjectManager.instance != null)
			{
				GameObject guildWindow = FindObjectManager.instance.GetObject("GuildWindow - Modal");
				if (guildWindow != null)
				{
					// Only an active guild window is asked to reload its info.
					if (guildWindow.activeSelf)
					{
						guildWindow.SendMessage("GetGuildInfo");
					}
				}
			}
			break;
		}
		if (GuildManager._isRegame)
		{
			GuildManager._isRegame = false;
		}
		return base.RequestComplete(result);
	}
}
