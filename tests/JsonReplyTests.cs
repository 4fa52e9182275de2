using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JsonReplyTests
{
	/// <summary>
	/// Initialize is private, so the contain can reach it only by name, as Unity's messages do;
	/// each call's tab is kept for the assertion below.
	/// </summary>
	class ItemListRecorder : MonoBehaviour
	{
		public List<int> _initializedTabs = new List<int>();

		void Initialize(int _tab)
		{
			_initializedTabs.Add(_tab);
		}
	}

	[Fact]
	public void TheDuelRankingTabAsksForEachWeekAndRanksTheCharactersTheServerSends()
	{
		TestEngine.Reset();
		PopularCharManager.Clear();
		using (TestGameServer _server = new TestGameServer())
		{
			// Counts come as numbers or as quoted numbers; a list that is absent is skipped.
			_server.Reply("selectDuelCharRank", "{\"result\":0,\"attack_char_list\":[{\"char_code\":101,\"select_count\":5},{\"char_code\":\"102\",\"select_count\":\"9\"}]," +
				"\"magic_char_list\":[{\"char_code\":301,\"select_count\":7}]}");
			ItemListRecorder _itemList = new GameObject("itemList").AddComponent<ItemListRecorder>();
			GameObject _contain = new GameObject("contain");
			// The object stays inactive while the component is added and set up, so that its Awake
			// and OnEnable run only on activation, with the tab, item list and sort buttons
			// already in place.
			_contain.SetActive(false);
			PopularCharDuelContain _duelContain = _contain.AddComponent<PopularCharDuelContain>();
			_duelContain._tabType = PopularCharTabType.PCTT_DUEL;
			_duelContain._objectItemList = _itemList.gameObject;
			_duelContain._objectSortButtons = new GameObject[0];
			_contain.SetActive(true);

			Assert.True(EngineHost.RunUntil(() => _itemList._initializedTabs.Count > 0, 20f));
			Assert.Empty(EngineHost.exceptions);
			Assert.Equal(new[] { (int)PopularCharTabType.PCTT_DUEL }, _itemList._initializedTabs);

			// One request a week, current to two weeks before.
			List<JSONObject> _bodies = _server._standIn._requestLog.Select(_entry => new JSONObject(_entry.Value)).ToList();
			Assert.Equal(new[] { "selectDuelCharRank", "selectDuelCharRank", "selectDuelCharRank" }, _server._standIn._requestLog.Select(_entry => _entry.Key));
			Assert.Equal(new[] { "0", "1", "2" }, _bodies.Select(_body => _body.GetField("select_type").str));

			List<PopularCharBasic> _all = PopularCharManager.GetPopularCharList(PopularCharTabType.PCTT_DUEL, CharType.CT_MAX);
			// Sorted by count, highest first: 102 with 9 (its quoted "9" read as a number), 301
			// with 7, then 101 with 5.
			Assert.Equal(new[] { 102, 301, 101 }, _all.Select(_char => _char._charUniqueCode));
			Assert.Equal(new[] { 9, 9, 9 }, _all[0]._selectCount);
			Assert.Equal(new[] { 1, 2, 3 }, _all.Select(_char => _char._prevAllRank));
			// Ranks within each list: attack has 102 (9) then 101 (5), so 1 and 2, and magic has
			// only 301, so 1.
			Assert.Equal(new[] { 1, 1, 2 }, _all.Select(_char => _char._currentTypeRank));
		}
	}

	[Fact]
	public void AFailedRankingReplyFilesNothing()
	{
		TestEngine.Reset();
		PopularCharManager.Clear();
		// The table is set up first, so IsData afterwards reflects only what the failed parse
		// filed.
		PopularCharManager.InitTable(PopularCharTabType.PCTT_DUEL);
		DuelPopularCharRequest _request = new DuelPopularCharRequest(0, null);

		// The nonzero result comes back as the parse's return value, and the attack list in the
		// same reply is not filed.
		int _result = _request.OnRequestParse(new JSONObject("{\"result\":-3,\"attack_char_list\":[{\"char_code\":101,\"select_count\":5}]}"));

		Assert.Equal(-3, _result);
		Assert.False(PopularCharManager.IsData(PopularCharTabType.PCTT_DUEL));
	}

	[Theory]
	[InlineData("{\"code\":42}", "42")]
	[InlineData("{\"code\":\"42\"}", "42")]
	[InlineData("{\"code\":1.5}", "1.5")]
	[InlineData("{\"code\":true}", "true")]
	public void ReplyFieldsAreReadAsTextWhateverTheirJsonType(string _reply, string _expected)
	{
		TestEngine.Reset();
		DuelPopularCharRequest _request = new DuelPopularCharRequest(0, null);

		Assert.Equal(_expected, _request.GetJsonToString(new JSONObject(_reply), "code"));
		// A successful read leaves no field named as the error.
		Assert.Null(_request.GetErrorField());
	}

	[Fact]
	public void AMissingReplyFieldIsNamedAndFailsTheParse()
	{
		TestEngine.Reset();
		DuelPopularCharRequest _request = new DuelPopularCharRequest(0, null);

		Assert.ThrowsAny<Exception>(() => _request.GetJsonToString(new JSONObject("{\"result\":0}"), "char_code"));
		Assert.Equal("char_code", _request.GetErrorField());
	}
}
