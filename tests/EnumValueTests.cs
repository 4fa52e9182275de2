using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnumValueTests
{
	class ResultRecorder : MonoBehaviour
	{
		public List<ResultType> _results = new List<ResultType>();

		void SetResultType(ResultType _result)
		{
			_results.Add(_result);
		}
	}

	/// <summary>
	/// The server's battle_result number is cast to ResultType, and the result screen compares it
	/// with RESULT_BLUE_WIN and RESULT_RED_WIN.
	/// </summary>
	[Theory]
	[InlineData(1, ResultType.RESULT_BLUE_WIN)]
	[InlineData(2, ResultType.RESULT_RED_WIN)]
	[InlineData(3, ResultType.RESULT_GAME_END)]
	public void AFriendlyArenaClearFilesTheServersBattleResult(int _battleResult, ResultType _expected)
	{
		TestEngine.Reset();
		ResultRecorder _resultObject = new GameObject("result").AddComponent<ResultRecorder>();
		bool _completed = false;
		ArenaFriendlyBattleClearRequest _request = new ArenaFriendlyBattleClearRequest(1, _resultObject.gameObject, () => _completed = true);

		int _result = _request.OnRequestParse(new JSONObject("{\"result\":0,\"battle_result\":" + _battleResult + "}"));

		Assert.Equal(0, _result);
		Assert.True(_completed);
		Assert.Equal(new[] { _expected }, _resultObject._results);
	}

	[Fact]
	public void ASeasonRewardGoesWhereItsElementTypeNumberSays()
	{
		TestEngine.Reset();
		int _gold = UserDataManager.UserData.GetGold();
		int _energy = UserDataManager.DailyData.GetEnergy();
		GuildWarObjectRewardData _rewardData = new GuildWarObjectRewardData();
		GuildwarSeasonRewardRequest _request = new GuildwarSeasonRewardRequest(_rewardData, null);

		// Reward type 7 is gold (ET_GOLD), type 10 energy (ET_ENERGY).
		int _result = _request.OnRequestParse(new JSONObject("{\"result\":0,\"reward_type\":1,\"guild_point\":80,\"guild_rank\":3,\"season\":5," +
			"\"gold\":{\"index\":0,\"type\":7,\"code\":0,\"count\":250},\"energy\":{\"index\":0,\"type\":10,\"code\":0,\"count\":4}}"));

		Assert.Equal(0, _result);
		Assert.Equal(_gold + 250, UserDataManager.UserData.GetGold());
		Assert.Equal(_energy + 4, UserDataManager.DailyData.GetEnergy());
		Assert.Equal(2, _rewardData._goodsBasicList.Count);
	}

	/// <summary>
	/// The server's soul item (rune) shop discounts are filed under shop type 7, and the soul item
	/// shop reads them back under ShopType.ST_SOULITEM; scout discounts (3) are not its own.
	/// </summary>
	[Fact]
	public void ASoulItemShopFindsTheDiscountsTheServerSent()
	{
		TestEngine.Reset();
		ShopDiscountManager.ReGameInit();
		ShopDiscountRequest _request = new ShopDiscountRequest(null, null);

		int _result = _request.OnRequestParse(new JSONObject("{\"result\":0,\"soul_item_discount_list\":[{\"goods_index\":41,\"next_goods_index\":42,\"remain_seconds\":600}]," +
			"\"scout_discount_list\":[{\"goods_index\":51,\"next_goods_index\":52,\"remain_seconds\":600}]}"));

		Assert.Equal(0, _result);
		Assert.NotNull(ShopDiscountManager.GetShopDiscountCheck((int)ShopType.ST_SOULITEM, new GoodsDataBasic { _index = 41, _nextGoodsIndex = 42 }));
		Assert.Null(ShopDiscountManager.GetShopDiscountCheck((int)ShopType.ST_SOULITEM, new GoodsDataBasic { _index = 51, _nextGoodsIndex = 52 }));
	}
}
