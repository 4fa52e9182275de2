/*
 * Tests that feed hand-built JSON replies to request objects' OnRequestParse and then check what
 * the static guild, player and world boss managers hold. Each test starts by resetting the engine
 * and every manager it touches, because the managers keep their state between tests.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RequestTests
{
	/// <summary>
	/// Builds one guild member row as a JSON object. Only the index, id and member type change; all
	/// other fields are fixed filler.
	/// </summary>
	static string MemberRow(uint _userIndex, string _userId, int _memberType)
	{
		return "{\"user_index\":" + _userIndex + ",\"user_id\":\"" + _userId + "\",\"member_type\":" + _memberType + ",\"user_level\":30,"
			+ "\"leader_char\":0,\"leader_char_code\":0,\"leader_frame_code\":0,\"leader_char_level\":1,\"leader_char_skill_level\":1,"
			+ "\"leader_char_slot1\":0,\"leader_char_slot2\":0,\"leader_char_costume_code\":0,"
			+ "\"leader_soul_item_slot1\":0,\"leader_soul_item_slot2\":0,\"leader_soul_item_slot3\":0,\"login_seconds\":60,"
			+ "\"attendance_day\":\"\",\"reward_day\":\"\",\"join_day\":\"2024-01-01\",\"comment\":\"hi\",\"request_seconds\":0,"
			+ "\"is_deck\":0,\"duel_rating\":0,\"battle_point\":0,\"house_state\":0}";
	}

	[Fact]
	public void GuildMemberListSendsTheGuildAndReplacesItsMemberListOrDropsAGoneGuild()
	{
		TestEngine.Reset();
		GuildManager.ReGameInit();
		GamePlayerInfoManager.ReGameInit();
		GuildManager.InsertGuildHome(new GuildHomeBasic(7, "guild", "", "", 0, 0, 1, 0), false);
		int _completed = 0;
		// The callback counts completions; the final check of 3 matches one call per
		// OnRequestParse below, including the failing one.
		GuildMemberListRequest _request = new GuildMemberListRequest(7, () => ++_completed);
		// The outgoing body must hold exactly these two keys, in this order.
		Assert.Equal(new[] { "seq", "guild_index" }, _request.GetJsonObject().keys);
		Assert.Equal("7", _request.GetJsonObject()["guild_index"].str);

		Assert.Equal(0, _request.OnRequestParse(new JSONObject("{\"result\":0,\"0\":" + MemberRow(11, "alice", 1) + ",\"1\":" + MemberRow(12, "bob", 0) + "}")));
		// The second reply replaces the first list rather than merging it: bob disappears, and
		// alice (11) drops from type 1 to type 0.
		Assert.Equal(0, _request.OnRequestParse(new JSONObject("{\"result\":0,\"0\":" + MemberRow(13, "carol", 2) + ",\"1\":" + MemberRow(11, "alice", 0) + "}")));
		List<GuildMemberBasic> _members = GuildManager.GetGuildHomeByIndex(7).GetMemberBasicList();
		Assert.Equal(new uint[] { 13, 11 }, _members.Select(x => x.GetIndex()));
		// Member type 2 comes back as sub master and 0 as plain member.
		Assert.Equal(new[] { GuildMemberPosition.GMP_SUB_MASTER, GuildMemberPosition.GMP_MEMBER }, _members.Select(x => x.GetMemberType()));
		// Parsing also files a player card under each user_index.
		Assert.Equal("carol", GamePlayerInfoManager.GetPlayerInfoCardByIndex(13).GetPlayerName());

		// A non-zero result is returned as it is, and the guild is removed from the manager.
		Assert.Equal(1, _request.OnRequestParse(new JSONObject("{\"result\":1}")));
		Assert.Null(GuildManager.GetGuildHomeByIndex(7));
		Assert.Equal(3, _completed);
	}

	/// <summary>
	/// WorldBossManager (WorldBossManager.cs) files the ranking rows as WorldBossRankingData (WorldBossInfo.cs).
	/// </summary>
	[Fact]
	public void WorldBossRankingRowsAreKeptPerOwnerInTheirListAndSortedByPoints()
	{
		TestEngine.Reset();
		WorldBossManager.ReGameInit();
		GamePlayerInfoManager.ReGameInit();
		string _reply = "{\"result\":0,\"0\":{\"owner_index\":5,\"total_point\":100,\"play_total_count\":1},"
			+ "\"1\":{\"owner_index\":3,\"total_point\":300,\"play_total_count\":2},\"2\":{\"owner_index\":9,\"total_point\":100,\"play_total_count\":1}}";
		Assert.Equal(0, new WorldBossGroupRankingRequest(1, null).OnRequestParse(new JSONObject(_reply)));
		// Owner 5 is updated in place from 100 to 400 points, so the sort gives 5 (400), 3 (300),
		// 9 (100).
		Assert.Equal(0, new WorldBossGroupRankingRequest(1, null).OnRequestParse(new JSONObject("{\"result\":0,\"0\":{\"owner_index\":5,\"total_point\":400,\"play_total_count\":3}}")));

		List<WorldBossRankingData> _ranking = WorldBossManager.GetWorldBossRankingDataList();
		Assert.Equal(new uint[] { 5, 3, 9 }, _ranking.Select(x => x._ownerIndex));
		Assert.Equal(3, _ranking[0]._playTotalCount);
		// The row points to the same card instance the player manager holds.
		Assert.Same(GamePlayerInfoManager.GetPlayerInfoCardByIndex(3), _ranking[1]._gamePlayerInfoCardBasic);
		Assert.Empty(WorldBossManager.GetWorldBossTopRankingDataList());

		// The third argument set to true sends the rows to the top list and leaves the main list
		// at three entries.
		Assert.Equal(0, new WorldBossGroupRankingRequest(1, null, true).OnRequestParse(new JSONObject("{\"result\":0,\"0\":{\"owner_index\":8,\"total_point\":50,\"play_total_count\":1}}")));
		Assert.Equal(new uint[] { 8 }, WorldBossManager.GetWorldBossTopRankingDataList().Select(x => x._ownerIndex));
		Assert.Equal(3, WorldBossManager.GetWorldBossRankingDataList().Count);
	}
}
