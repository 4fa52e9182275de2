using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The guild, guild war and territory jobs, each from the lobby the host reaches.</summary>
public class GuildTests
{
	static GameObject Named(string _name)
	{
		GameObject _object = FindObjectManager.instance.GetObject(_name);
		Assert.NotNull(_object);
		return _object;
	}

	[Fact]
	public void GuildHomeOpensWithItsMembersTakesTheAttendanceRewardLevelsUpAndOpensTheBoard()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _memberLists = _session.Requests("guildMemberList").Count;
			LobbyStart.Find<LobbyButtonGuild>().SendMessage("OnClick");
			MyGuild _my = null;
			LobbyStart.RunUntil(() => (_my = Object.FindObjectOfType<MyGuild>()) != null);
			Assert.True(_session.Requests("guildMemberList").Count > _memberLists);
			Assert.Equal(GuildMemberPosition.GMP_MASTER, GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(1).GetMemberType());

			_my.OnClickReward();
			LobbyStart.RunUntil(() => _session.Requests("guildTodayReward").Count == 1 && GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(1).GetRewardDay() == "2026-01-01");

			_my.OnClickGuildLevelUp();
			LobbyStart.RunUntil(() => GuildManager.GetMyGuildHomeInfo().GetLevel() == 2);
			LobbyStart.RunUntil(() => _session.Requests("writeBoard").Count == 1);

			Named("GuildWindow - Modal").GetComponent<GuildWindow>()._objectGuildPostButton.GetComponent<GuildPostButton>().OnClickButton();
			LobbyStart.RunUntil(() => _session.Requests("selectBoardSwipe").Count == 1 && GuildPostsManager.GetOwnerGuildBoardLastIndex() == 1);
		}
	}
}
