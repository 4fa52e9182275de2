/*
 * Tests guild member bookkeeping and platform sign-in against the test engine. The constructor
 * resets the engine and ends any loading state, and Dispose ends it again after each test. The
 * guild test stores a guild home and answers guildMemberList with two rows built by MemberRow. It
 * checks the guild index that was sent and how member_type maps to a position. The sign-in test
 * registers the patch scene with a callback. It checks that a Google button press loads that scene
 * within one frame and stores the login type, an access token and a game id.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Managers of this project that jobs rest on: the guild member bookkeeping and platform sign-in.
/// </summary>
public class ManagerTests : IDisposable
{
	public ManagerTests()
	{
		TestEngine.Reset();
		LoadingManager.LoadingComplete();
	}

	public void Dispose()
	{
		LoadingManager.LoadingComplete();
	}

	/// <summary>
	/// Builds a complete member row in which only the index, the id (player plus the index, e.g.
	/// player1001) and member_type vary.
	/// </summary>
	static string MemberRow(int _userIndex, int _memberType)
	{
		return "{\"user_index\":" + _userIndex + ",\"user_id\":\"player" + _userIndex + "\",\"member_type\":" + _memberType
			+ ",\"user_level\":30,\"leader_char\":5,\"leader_char_code\":1001,\"leader_frame_code\":0,\"leader_char_level\":20,"
			+ "\"leader_char_skill_level\":1,\"leader_char_slot1\":0,\"leader_char_slot2\":0,\"leader_char_costume_code\":0,"
			+ "\"leader_soul_item_slot1\":0,\"leader_soul_item_slot2\":0,\"leader_soul_item_slot3\":0,\"login_seconds\":120,"
			+ "\"attendance_day\":\"20240101\",\"reward_day\":\"20240101\",\"join_day\":\"20231201\",\"comment\":\"hi\","
			+ "\"request_seconds\":0,\"is_deck\":1,\"duel_rating\":1500,\"battle_point\":10,\"house_state\":0}";
	}

	[Fact]
	public void GuildMemberListFillsTheGuildsMembers()
	{
		GuildManager.ReGameInit();
		// The home with index 77 is stored first; the request names the same index, and its
		// members are read back from it below.
		GuildManager.InsertGuildHome(new GuildHomeBasic(77, "guild", "intro", "notice", 0, 1, 3, 100), false);
		bool _isComplete = false;

		using (TestGameServer _server = new TestGameServer())
		{
			// Members come as fields keyed "0" and "1", not as a JSON array; member_type 1 is
			// expected to read as master and 0 as member.
			_server.Reply("guildMemberList", "{\"result\":0,\"0\":" + MemberRow(1001, 1) + ",\"1\":" + MemberRow(1002, 0) + "}");
			WebServerModule.instance.Request(new GuildMemberListRequest(77, () => _isComplete = true));
			Assert.True(EngineHost.RunUntil(() => _isComplete, 10));
			// The guild index goes out as text, so it is compared with "77".
			Assert.Equal("77", new JSONObject(_server._standIn._requestLog[0].Value)["guild_index"].str);
		}

		GuildHomeBasic _home = GuildManager.GetGuildHomeByIndex(77);
		Assert.Equal(2, _home.GetMemberBasicList().Count);
		Assert.Equal(GuildMemberPosition.GMP_MASTER, _home.GetMemberByIndex(1001).GetMemberType());
		Assert.Equal(GuildMemberPosition.GMP_MEMBER, _home.GetMemberByIndex(1002).GetMemberType());
	}

	[Fact]
	public void PlatformSignInKeepsTheAccountAndGoesOnToThePatchScene()
	{
		bool _isPatchLoaded = false;
		EngineHost.RegisterScene((int)LevelType.LT_PATCH, "Patch", () => _isPatchLoaded = true);
		PlatformLoginButton _button = new GameObject("button").AddComponent<PlatformLoginButton>();
		_button._data = new PlatformLoginData { _type = PlatformLoginType.PLT_GOOGLE };

		_button.OnClickPlatfomrLoginButton();
		// A single frame is enough for the press to load the patch scene.
		EngineHost.RunFrame();

		Assert.True(_isPatchLoaded);
		Assert.Equal((int)PlatformLoginType.PLT_GOOGLE, UserDataManager.UserData.GetPlatformLoginType());
		Assert.False(string.IsNullOrEmpty(UserDataManager.UserData.GetAccessToken()));
		Assert.False(string.IsNullOrEmpty(UserDataManager.UserData.GetPlatformGameId()));
	}
}
