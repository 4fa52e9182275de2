// The values the result, background battle, campaign, lobby, loading, shop and territory screens show that their scripts
// hand on: the result's bonus exp tooltip and party raid progress, a running background battle's rewards, the campaign's
// season stars and the stage's guide, the hot deal's time left, the loading screens' tip and character, the goods' repeat-buy
// bonus, the scout tabs' rate-up time, the looting's searches left and the popular characters' tab titles.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The result's parts that its heroes and the party raid hand on: "BonusExpToolTip" (found by name, inactive: it
		/// makes a BonusExpTooltipItem row a bonus in its Awake, and closes by its own OnClose), and the party raid's progress
		/// (the dungeon's name, icon, level coloured by level (1-3, read as level - 1), its bar and rate).
		/// </summary>
		static void ResultValues(ResultReward _reward, GameObject _uiRoot)
		{
			Found(AddChild<BonusExpToolTip>(_uiRoot, "BonusExpToolTip", false).gameObject);
			PartyRaidResultProgress _progress = Fill(Add<PartyRaidResultProgress>(_reward._objectPartyRaidProgress));
			Labels(_progress._objectDungeonName, _progress._objectDungeonLevel, _progress._objectProgressRate);
			Sprites(_progress._objectDungeonIcon);
			PartyRaidLevelTextColor _levelColor = Add<PartyRaidLevelTextColor>(_progress._objectDungeonLevel);
			_levelColor._objectLevelText = _progress._objectDungeonLevel;
			_levelColor._colorTopArray = _levelColor._colorBottomArray = new[] { Color.white, new Color(1f, 0.8f, 0.2f), new Color(0.9f, 0.2f, 0.2f) };
		}

		/// <summary>
		/// The background battle window's rewards so far (_objectSimpleGrid, shown while it runs): BackgroundBattleRewardSimpleGrid
		/// on its UIWrapContent (the BattleRepeatSimpleGridItem rows it makes its only children), inactive, in its panel.
		/// </summary>
		static GameObject BackgroundBattleSimpleGrid(GameObject _window)
		{
			GameObject _grid = PanelList<BackgroundBattleRewardSimpleGrid>(_window, "SimpleGrid").gameObject;
			_grid.SetActive(false);
			return _grid;
		}

		/// <summary>The campaign window's season title and its 3-star chapters ("x/y"), sorted (Sort).</summary>
		static void SeasonStarInfo(GameObject _info)
		{
			Fill(Add<CampaignLobbyMapSeasonInfoText>(_info));
			Fill(Add<ChildLabelSort>(_info));
		}

		/// <summary>The stage window's guide (CampaignNpcController, active): its icon and its speech balloon (the stage's story line and name).</summary>
		static void CampaignNpc(GameObject _npc)
		{
			CampaignNpcController _controller = Fill(Add<CampaignNpcController>(_npc));
			Sprites(_controller._curNpcObject);
			_controller._objcetStaroy.SetActive(true);
			Fill(Add<CampaignSpeechBalloon>(_controller._objcetStaroy));
			_npc.SetActive(true);
		}

		/// <summary>A hot deal package's time left (HotdealPackageTimeIssue): its label, its new and deadline tags, its colours.</summary>
		public static void HotdealTime(GameObject _object)
		{
			HotdealPackageTimeIssue _time = Fill(Add<HotdealPackageTimeIssue>(_object));
			Labels(_time._objectRemainTime);
			_time._normalColorTop = _time._normalColorBot = Color.white;
			_time._deadLineColorTop = _time._deadLineColorBot = new Color(0.9f, 0.2f, 0.2f);
			_object.SetActive(true);
		}

		/// <summary>
		/// The loading scene's battle view (its background and tip, EnterLoadingBattleView) and lobby view (a character's card,
		/// name, type and help and a story line, EnterLoadingDefault); each fills itself in its Awake.
		/// </summary>
		static void LoadingValues(EnterLoading _loading)
		{
			EnterLoadingBattleView _battle = Fill(Add<EnterLoadingBattleView>(_loading._objectBattleViewLoading));
			Sprites(_battle._objectBack);
			EnterLoadingDefault _default = Fill(Add<EnterLoadingDefault>(_loading._objectDefaultLoading));
			Sprites(_default._objectChar);
			_default._objectChar.SetActive(false);
		}

		/// <summary>A goods row's repeat-buy bonus (RepeatBonusItem): the purchases so far of those needed, coloured, the text and the bonus.</summary>
		public static void RepeatBonus(GameObject _object)
		{
			RepeatBonusItem _bonus = Fill(Add<RepeatBonusItem>(_object));
			Labels(_bonus._objectBuyCount, _bonus._objectRequireBuyCount, _bonus._objectBonusCount);
			_bonus._currentBBCode = "[ffd200]";
			_bonus._requireBBCode = "[ffffff]";
		}

		/// <summary>A scout tab's rate-up time left (a rate-up tab's, 6 and up): its label and its last day's mark.</summary>
		static void RateUpRemainTime(GameObject _tab, GameObject _scout)
		{
			ScoutShopTabRateUpRemainTimeCheck _check = Add<ScoutShopTabRateUpRemainTimeCheck>(_tab);
			_check._objectScoutShopWindow = _scout;
			Fill(_check);
		}

		/// <summary>The looting's searches left today (TerritoryLootingClearCount), on the looting's buttons.</summary>
		static void LootingClearCount(GameObject _lootingButtons)
		{
			Labels(AddChild<TerritoryLootingClearCount>(_lootingButtons, "LootingClearCount", true)._objectClearCountText);
		}

		/// <summary>A popular characters' tab's title by its mode (PopularCharTabButton), which hides the tab of a closed mode.</summary>
		static void PopularCharTab(GameObject _tab, PopularCharTabType _type)
		{
			PopularCharTabButton _button = Add<PopularCharTabButton>(_tab);
			_button._tabType = _type;
			Labels(Fill(_button)._objectTitle);
		}
	}
}
