using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The territory's jobs beyond the looting: re-search, re-extraction, returns, the battle log and the trade shop.</summary>
public class TerritoryTests
{
	/// <summary>The PVP menu's territory link, then the territory once its areas show.</summary>
	static TerritorialExpansion OpenTerritory()
	{
		GameObject.Find("PVPButton").SendMessage("OnClick");
		LobbyStart.RunUntil(() => Object.FindObjectOfType<TerritorialMenuButtonLink>() != null);
		LobbyStart.Find<TerritorialMenuButtonLink>().OnClick();
		TerritorialExpansion _expansion = null;
		LobbyStart.RunUntil(() => (_expansion = Object.FindObjectOfType<TerritorialExpansion>()) != null && Object.FindObjectOfType<TerritorialTile>() != null);
		return _expansion;
	}

	/// <summary>The tap on the area tile named _name, then its info panel T once it shows.</summary>
	static T TapArea<T>(string _name) where T : Component
	{
		Object.FindObjectsOfType<TerritorialTile>().Single(_t => LobbyStart.Text(_t._objectName) == _name).OnItemClick();
		T _panel = null;
		LobbyStart.RunUntil(() => (_panel = Object.FindObjectOfType<T>()) != null);
		return _panel;
	}

	static int Resources()
	{
		return ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, TerritorialData.GetBasicList()._rewardResourceCode);
	}

	[Fact]
	public void FinishedAreaIsReExtractedAndTheLootingReSearchFindsAnotherEnemyForItsGold()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			TerritorialExpansion _expansion = OpenTerritory();
			int _resources = Resources();
			TerritorialObjectInfoComplete _complete = TapArea<TerritorialObjectInfoComplete>("Area 1");
			// The area's panel is titled with its name.
			Assert.Equal("Area 1", LobbyStart.Text(LobbyStart.Find<TerritorialObjectInfo>()._objectTitle));
			// Its box icon's tap shows its success box's card (box 6), its resource icon's the resource's.
			GameObject _viewer = FindObjectManager.instance.GetObject("ViewerCardWindow");
			LobbyStart.TapIcon(LobbyStart.Find<TerritorialObjectInfo>(), 6);
			string _box = _viewer.GetComponentInChildren<RandomBoxViewer>()._labelTitle.text;
			_viewer.GetComponent<ViewerCardWindow>().OnClose();
			LobbyStart.TapIcon(LobbyStart.Find<TerritorialObjectInfo>(), 0);
			Assert.Equal(new[] { "[ffffff]Treasure Box[-]", "[ffffff]Iron Ore[-]" }, new[] { _box, _viewer.GetComponentInChildren<ResourcesViewer>()._labelName.text });
			_viewer.GetComponent<ViewerCardWindow>().OnClose();
			_complete.OnClickReExtraction();
			TerritoryInvenBasic _area = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(1);
			LobbyStart.RunUntil(() => !_area.IsComplete());
			Assert.Contains("\"object_index\":\"1\"", _session.Requests("territoryExtractionRetry").Single());
			Assert.Equal(TerritoryInvenState.TIS_EXTRACTION, _area.GetInvenState());
			Assert.Equal(0, _area.GetLootCount());
			Assert.True(Resources() > _resources);

			_expansion.OnClickLooting();
			LobbyStart.RunUntil(() => TerritorialManager.CurrentOwnerIndex == 2);
			// The looting's buttons show the searches left today.
			Assert.Equal("Searches left today: " + UserDataManager.DailyData.GetTerritoryClearCount(), LobbyStart.Text(LobbyStart.Find<TerritoryLootingClearCount>()._objectClearCountText));
			TerritorySearchButton _search = _expansion._objectReSearchButton.GetComponent<TerritorySearchButton>();
			Assert.True(_search.gameObject.activeInHierarchy);
			int _price = TerritorialData.GetBasicList().GetRefreshGold();
			Assert.Equal(_price.ToString(), LobbyStart.Text(_search._objectSearchGold));
			int _gold = UserDataManager.UserData.GetGold();
			_expansion.OnClickReSearch();
			LobbyStart.RunUntil(() => TerritorialManager.CurrentOwnerIndex == 3);
			Assert.Equal(_gold - _price, UserDataManager.UserData.GetGold());
			// The other enemy's two areas show, each to be looted.
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<TerritorialTile>().Count(_t => LobbyStart.Text(_t._objectStateText) == "Can be looted") == 2);
			Assert.NotNull(TerritorialManager.GetTerritoryInvenBasicByObjectIndex(2, false));

			// Its area 1's looting: the ready screen's reward tooltip names the loot of each star, as the looting panel did.
			TerritoryObjectStarRewardInfo _panelStars = TapArea<TerritorialObjectInfoLooting>("Area 1")._objectStarRewardInfo.GetComponent<TerritoryObjectStarRewardInfo>();
			LobbyStart.RunUntil(() => LobbyStart.Text(_panelStars._objectStarReward[2]) != string.Empty);
			string[] _promised = _panelStars._objectStarReward.Select(LobbyStart.Text).ToArray();
			LobbyStart.Find<TerritorialObjectInfoLooting>()._objectEnterButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TerritoryBattleRewardInfo>() != null, 30f);
			TerritoryBattleRewardInfo _rewardInfo = LobbyStart.Find<TerritoryBattleRewardInfo>();
			_rewardInfo.OnClickTooltip();
			TerritoryBattleRewardInfoTooltip _tooltip = _rewardInfo._objectRewardInfoTooltip.GetComponent<TerritoryBattleRewardInfoTooltip>();
			Assert.Equal(_promised, _tooltip._objectStarRewardInfo.GetComponent<TerritoryObjectStarRewardInfo>()._objectStarReward.Select(LobbyStart.Text));
			_tooltip.OnClickClose();
			Assert.False(_tooltip.gameObject.activeSelf);
		}
	}

	[Fact]
	public void ReturnShowsTheDefendersExpertRewardAndAnExtractingAreaReturnsAtOnce()
	{
		using (Program.Session _session = LobbyStart.Start("territoryDefenders"))
		{
			TerritorialExpansion _expansion = OpenTerritory();
			CharInvenBasic[] _defenders = CharInvenManager.GetCharInvenListByTerritoryIndex(1).ToArray();
			Assert.Equal(2, _defenders.Length);
			int[] _levels = _defenders.Select(_d => (int)_d.GetLevel()).ToArray();
			TapArea<TerritorialObjectInfoComplete>("Area 1").OnClickReturn();
			// The loot's card first, then the expert reward: each defender's result icon, the experience it gained.
			GameObject _viewer = FindObjectManager.instance.GetObject("ViewerCardWindow");
			LobbyStart.RunUntil(() => TerritorialManager.GetTerritoryInvenBasicByObjectIndex(1).GetInvenState() == TerritoryInvenState.TIS_EMPTY);
			Assert.True(_viewer.activeInHierarchy);
			_viewer.GetComponent<ViewerCardWindow>().OnClose();
			TerritorialExpertReward _reward = _expansion._objectTerritoryExpertReward.GetComponent<TerritorialExpertReward>();
			LobbyStart.RunUntil(() => _reward.gameObject.activeInHierarchy);
			Assert.Equal(2, _reward.GetComponentsInChildren<ResultCharIcon>().Length);
			Assert.Equal(_levels.Select(_l => _l + 1), _defenders.Select(_d => (int)_d.GetLevel()));
			Assert.Matches("^Your defenders gained [0-9]+ experience\\.$", LobbyStart.Text(_reward._objectGetRewardMent));
			Assert.All(_defenders, _d => Assert.Equal(0, _d.GetTerritory()));
			_reward.OnClickClose();
			Assert.False(_reward.gameObject.activeSelf);

			// Area 2's defence relocation opens with its defenders placed (the characters defending it); Save is off until one is
			// dragged to a free cell, then sends it there.
			TapArea<TerritorialObjectInfoExtraction>("Area 2").OnClickDefenceAllocate();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy);
			BattleReadyExtendMainButtons _buttons = _ready._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>();
			System.Collections.Generic.List<BattleCharData> _deck = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList();
			Assert.Equal(2, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(false));
			Assert.All(_deck.Where(_c => _c.GetChar() != null), _c => Assert.Equal(2, CharInvenManager.GetCharInvenByIndex(_c.GetBattleInvenIndex()).GetTerritory()));
			Assert.False(CharDeckManager.IsDeckChange());
			// The two form a set: its icon's tap (the icon keeps the set's code) shows the set's tooltip.
			Object.FindObjectsOfType<DeckSetIcon>().Single(_icon => _icon.gameObject.activeInHierarchy).GetComponent<IconSelectTrigger>().OnClick();
			DeckSetTooltip _setTip = LobbyStart.Find<DeckSetTooltip>();
			Assert.Equal("Vanguard", _setTip._labelName.text);
			_setTip.OnClickClose();
			int _from = _deck.FindIndex(_c => _c.GetChar() != null);
			int _to = _deck.FindIndex(_c => _c.GetChar() == null);
			uint _moved = _deck[_from].GetBattleInvenIndex();
			LobbyStart.TouchCell(_from, false);
			GameObject.Find("GridBlue").GetComponentsInChildren<BattleGridTouch>().Where(_c => _c.GetComponent<BattleGridSelecting>() != null).ElementAt(_to).SendMessage("OnTouchMoved", Vector3.zero);
			LobbyStart.TouchCell(_to, true);
			Assert.Equal(_moved, BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList()[_to].GetBattleInvenIndex());
			Assert.True(CharDeckManager.IsDeckChange());
			LobbyStart.TapWhenOn(_buttons._objectTerritorialDefenceSave);
			LobbyStart.RunUntil(() => _session.Requests("territoryExtractionStart").Count == 1 && !CharDeckManager.IsDeckChange());
			string _sent = _session.Requests("territoryExtractionStart").Single();
			Assert.Contains("\"set_flag\":\"1\",\"object_index\":\"2\"", _sent);
			Assert.Contains("\"index\":\"" + _moved + "\",\"position\":\"" + BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList()[_to].GetGridIndex() + "\"", _sent);
			Assert.Contains("\"list_count\":\"2\"", _sent);
			LobbyStart.Find<MessageBox>().OnOk();
			_expansion._objectTerritoryDefenceRelocationWindow.GetComponent<TerritoryDefenceRelocationWindow>().OnClickBackButton();
			LobbyStart.RunUntil(() => !_expansion._objectTerritoryDefenceRelocationWindow.activeSelf);

			// Area 2's panel shows its two defenders (characters 10 and 11) in its slots; an empty slot takes no tap, the second's
			// tap shows his card.
			TerritorialOccupiedInfoCharButton[] _slots = TapArea<TerritorialObjectInfoExtraction>("Area 2").transform.parent.GetComponentsInChildren<TerritorialOccupiedInfoCharButton>();
			Assert.Equal(new[] { "icon_101", "icon_102", null, null, null }, _slots.Select(_s => _s._objectCharIcon.activeSelf ? _s._objectCharIcon.GetComponent<UISprite>().spriteName : null));
			_slots[2].SendMessage("OnClick");
			Assert.Null(Object.FindObjectOfType<CharCardSimpleWindow>());
			_slots[1].SendMessage("OnClick");
			Assert.Equal("Guardian", LobbyStart.Find<CharCardSimpleWindow>()._objectCharacterViewer.GetComponent<CharacterViewer>()._objectView.GetComponent<CharDisplay>()._labelName.text);
			LobbyStart.Find<CharCardSimpleWindow>().GetComponent<ModalWindow>().OnClose();

			// Area 2, half its time passed, returns at once for its share of the reward, once confirmed.
			int _resources = Resources();
			TapArea<TerritorialObjectInfoExtraction>("Area 2")._objectReturnButton.SendMessage("OnClick");
			MessageBox _box = LobbyStart.Find<MessageBox>();
			Assert.Equal("Bring your characters back now? 50% of the reward will be received.", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => TerritorialManager.GetTerritoryInvenBasicByObjectIndex(2).GetInvenState() == TerritoryInvenState.TIS_EMPTY);
			Assert.Contains("\"object_index\":\"2\"", _session.Requests("territoryImmediatelyReturn").Single());
			Assert.True(Resources() > _resources);
		}
	}

	[Fact]
	public void BattleLogListsItsRowsDeletesAGoneReplayRevengesFromARowAndReplaysIt()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			TerritorialExpansion _expansion = OpenTerritory();
			_expansion.OnClickBattleLogButton();
			TerritoryLogContain _log = _expansion._objectLogView.GetComponent<TerritoryLogContain>();
			LobbyStart.RunUntil(() => _log.GetComponentsInChildren<TerritoryLogGridItem>().Length == 2);
			Assert.Equal("Records are kept for 24 hours.", LobbyStart.Text(_log._objectInfoText));
			TerritoryLogGridItem[] _rows = _log.GetComponentsInChildren<TerritoryLogGridItem>();
			// The newest first: the player's failed raid, then the rival who looted the player's area (10 lost, revenge open).
			Assert.Equal(new[] { "champion", "rival" }, _rows.Select(_r => _r._labelID.text));
			Assert.Equal("-10", LobbyStart.Text(_rows[1]._objectResourceCount));
			Assert.Equal(new[] { false, true }, _rows.Select(_r => _r._objectButtonList[0].GetComponent<UILabel>().gradientTop != Color.gray));
			_rows[0]._objectButtonList[0].SendMessage("OnClick");

			// The first row's character info opens that player's card; its review finds the replay gone and deletes it.
			_rows[0]._objectButtonList[2].SendMessage("OnClick");
			Assert.True(FindObjectManager.instance.GetObject("PlayerInfoCardWindow").activeSelf);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerUserInfoContain>()?._labelUserName.text == "champion");
			_rows[0]._objectButtonList[1].SendMessage("OnClick");
			LobbyStart.RunUntil(() => _session.Requests("deleteTerritoryBattleHistory").Count == 1);
			Assert.Contains("\"battle_index\":\"2\"", _session.Requests("selectBattleHistory").Single());
			Assert.Contains("\"battle_index\":\"2\"", _session.Requests("deleteTerritoryBattleHistory").Single());
			TerritoryLogGridItem _rival = _log.GetComponentsInChildren<TerritoryLogGridItem>().Single();
			Assert.Equal("rival", _rival._labelID.text);

			// The rival's row's revenge: the log closes on the rival's territory, to be looted, with no re-search.
			_rival._objectButtonList[0].SendMessage("OnClick");
			LobbyStart.RunUntil(() => TerritorialManager.CurrentOwnerIndex == 2);
			Assert.Contains("\"battle_index\":\"1\"", _session.Requests("revengeEnemyTerritory").Single());
			Assert.Equal(1u, TerritorialManager.RevengeBattleIndex);
			Assert.False(_log.gameObject.activeSelf);
			Assert.False(_expansion._objectReSearchButton.activeSelf);

			// Reopened, the log's review of that row replays its battle (the recorded decks and seed) to the end banner.
			_expansion.OnClickBattleLogButton();
			LobbyStart.RunUntil(() => _rival.gameObject.activeInHierarchy);
			_rival._objectButtonList[1].SendMessage("OnClick");
			LobbyStart.RunUntil(() => LoadingManager.GetLoadLevel() == (int)LevelType.LT_BATTLE_VIEW && BattlePlayManager.IsTerritorialHistory(), 30f);
			Assert.Contains("\"battle_index\":\"1\"", _session.Requests("selectBattleHistory").Last());
			EngineHost.frameStep = 0.2f;
			HistoryBattleEnd _end = null;
			LobbyStart.RunUntil(() => (_end = Object.FindObjectOfType<HistoryBattleEnd>()) != null, 120f);
			Assert.Equal(new[] { "Defeat", "Victory" }, new[] { _end._labelBlueResult.text, _end._labelRedResult.text });
		}
	}

	/// <summary>Presses OK on the lobby's yes/no box once it asks its question; returns the question.</summary>
	static string PressOk()
	{
		MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
		LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy && _box._labelMent.text.EndsWith("?"));
		string _question = _box._labelMent.text;
		_box.OnOk();
		return _question;
	}

	[Fact]
	public void TradeShopListsItsSlotsGoodsRefreshesForItsPriceOpensASlotAndSellsAGoods()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			TerritorialExpansion _expansion = OpenTerritory();
			_expansion.OnClickTradingPostButton();
			ShopWindow _shop = _expansion._objectShopWindow.GetComponent<ShopWindow>();
			FieldInfo _goods = typeof(ShopGridItem).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			System.Func<ShopGridItem[]> _rows = () => _shop.GetComponentsInChildren<ShopGridItem>().OrderBy(_r => ((GoodsDataBasic)_goods.GetValue(_r))._goodsSlotNumber).ToArray();
			GoodsDataBasicList _table = ShopGoodsData.GetTerritoryTradeGoodsBasicList();
			int _slots = _table._defaultOpen + _table._slotOpenList.Count;
			LobbyStart.RunUntil(() => _rows().Length == _slots);
			// A goods a slot; those past the open slots are locked, the first of them with its open button.
			Assert.Equal(Enumerable.Range(1, _slots), _rows().Select(_r => ((GoodsDataBasic)_goods.GetValue(_r))._goodsSlotNumber));
			int _open = TerritorialManager.ShopOpenSlot + _table._defaultOpen;
			Assert.Equal(_rows().Select((_r, _i) => _i == _open), _rows().Select(_r => _r._objectTerritoryLockReleaseButton.activeSelf));
			Assert.Equal(_table._refreshCount.ToString(), LobbyStart.Text(_shop._objectRefreshButton.GetComponent<TerritoryShopRefreshButton>()._objectRefreshCount));
			// Each goods reads its price in the territory resource, which the shop's currency row holds.
			Assert.Equal(_rows().Select(_r => ((GoodsDataBasic)_goods.GetValue(_r))._buyCount.ToString()), _rows().Select(_r => _r._labelPriceValue.text));
			Assert.Equal("Territory shop", LobbyStart.TutorialLesson(_shop._objectTutorialButton));
			MyInfoCurrency _held = _shop.GetComponentsInChildren<MyInfoCurrency>().Single();
			LobbyStart.RunUntil(() => _held._labelCurrency.text == Resources().ToString("n0"));

			// The refresh, for the table's price in gold, once confirmed.
			int _gold = UserDataManager.UserData.GetGold();
			_shop.OnRefreshButtonClick();
			Assert.Equal("Refresh the goods for " + _table._refreshCount + " Gold?", PressOk());
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold - _table._refreshCount);
			Assert.Single(_session.Requests("territoryShopRefresh"));

			// The locked slot's open, for its price in jewels: the slot's goods can be bought.
			int _jewels = UserDataManager.UserData.GetJewelry();
			SlotOpenGoods _price = _table.GetSlotOpenGoods(TerritorialManager.ShopOpenSlot);
			_rows()[_open].OnClickSlotOpen();
			Assert.Equal("Open the slot for " + _price._count + "?", PressOk());
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetJewelry() == _jewels - _price._count);
			LobbyStart.RunUntil(() => !_rows()[_open]._objectTerritoryLockReleaseButton.activeSelf);

			// That slot's goods sold for its price in the territory resource.
			GoodsDataBasic _bought = (GoodsDataBasic)_goods.GetValue(_rows()[_open]);
			int _resources = Resources();
			_rows()[_open].OnClickBuy();
			PressOk();
			LobbyStart.RunUntil(() => TerritorialManager.IsBuyShopItem(_bought._index));
			Assert.Contains("\"goods_index\":\"" + _bought._index + "\"", _session.Requests("territoryShopBuy").Single());
			Assert.Equal(_resources - _bought._buyCount, Resources());
			LobbyStart.RunUntil(() => _held._labelCurrency.text == Resources().ToString("n0"), 3f);
			_shop.GetComponent<ModalWindow>().OnClose();
			LobbyStart.RunUntil(() => !_shop.gameObject.activeSelf);
		}
	}

	/// <summary>The looting's target shows on the lobby's top bar (his name); its info tap opens his player card.</summary>
	[Fact]
	public void LootingTargetShowsOnTheTopBarAndOpensHisCard()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			TerritorialExpansion _expansion = OpenTerritory();
			TerritoryLootingUserInfo _info = LobbyStart.Find<TerritoryLootingUserInfo>();
			Assert.False(_info._objectInfoButton.activeSelf);
			_expansion.OnClickLooting();
			LobbyStart.RunUntil(() => TerritorialManager.CurrentOwnerIndex == 2 && _info._objectInfoButton.activeSelf);
			Assert.Equal(TerritorialManager.CurrentOwnerID, LobbyStart.Text(_info._objectEnemyName));
			_info.OnClickInfo();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoCardWindow>() != null && _session.Requests("selectOtherUserData").Count == 1);
			Assert.Contains("\"user_index\":\"2\"", _session.Requests("selectOtherUserData")[0]);
			Assert.Empty(EngineHost.exceptions);
		}
	}
}
