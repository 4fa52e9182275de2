// The arena's, duel's, new-star duel's and mode rankings' prefabs: blank placeholders with the scripts
// the code takes from them (tier icons, newbie windows, ranking rows, tier reward rows, ban icons; the friendly-match,
// battle history and tournament rows, the replay's match effect and end banner).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterPvp()
		{
			// The tier icon's rank and rating change take their texts, its icon its image.
			DuelTierIcon _tier = Kit.Fill(Resource("Prefabs/Icon/DuelTierIcon").AddComponent<DuelTierIcon>());
			Kit.Labels(_tier._objectRank, _tier._objectIncreaseRate);
			Kit.Sprites(_tier._objectTierIcon);
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaUsableCharIcon").AddComponent<ArenaUsableCharIcon>());
			// The newbie windows (shown while the mode's deck is empty) place their guide NPC from the bundles.
			if (!s_bundleNames.Contains("npc1_6"))
			{
				Bundle("npc1_6");
			}
			// The arena's match effect shows a character of each side as its NPC with the last digit made 1.
			if (!s_bundleNames.Contains("npc1_1"))
			{
				Bundle("npc1_1");
			}
			DuelNewbieWindow _duelNewbie = Kit.Fill(Resource("Prefabs/DuelGUI/DuelNewbieWindow").AddComponent<DuelNewbieWindow>());
			_duelNewbie._npcPrefabsName = "npc1_6";
			// The guide's name and line (local text codes of this project's texts), as the new-star window's.
			_duelNewbie._npcNameCode = 2863;
			_duelNewbie._npcMentCode = 2866;
			NewStarDuelNewbieWindow _newStarNewbie = Kit.Fill(Resource("Prefabs/NewStarDuelGUI/NewStarDuelNewbieWindow").AddComponent<NewStarDuelNewbieWindow>());
			_newStarNewbie._npcPrefabsName = "npc1_6";
			// The guide's name and line (local text codes of this project's texts).
			_newStarNewbie._npcNameCode = 2863;
			_newStarNewbie._npcMentCode = 2864;
			Kit.Labels(Kit.Fill(Resource("Prefabs/NewStarDuelGUI/NewStarDuelBanCharIcon").AddComponent<NewStarDuelBanCharIcon>())._objectCharName);
			// The friend, history and tournament rows' labels take their texts.
			ArenaFriendlyMatchGridItem _friend = Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaFriendlyMatchGridItem").AddComponent<ArenaFriendlyMatchGridItem>());
			Kit.Labels(_friend._objectUserName, _friend._objectAccessTime);
			Kit.Labels(Kit.Fill(Resource("Prefabs/BattleHistory/BattleHistoryTabItem").AddComponent<BattleHistoryTabItem>())._objectTitle);
			ArenaBattleHistoryGridItem _history = Kit.Fill(Resource("Prefabs/BattleHistory/ArenaBattleHistoryGridItem").AddComponent<ArenaBattleHistoryGridItem>());
			Kit.Labels(_history._objectTitle, _history._objectViewCount, _history._objectBlueID, _history._objectRedID, _history._objectBlueRank, _history._objectRedRank, _history._objectBlueRating, _history._objectRedRating);
			// Its info button opens the match's detail, dimmed once the match was viewed (SetWidgetColor).
			Kit.TapButton(_history._objectInfoButton, _history, "OnClickHistoryInfo");
			ArenaTournamentGroupGridItem _group = Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaTournamentGroupGridItem").AddComponent<ArenaTournamentGroupGridItem>());
			Kit.Labels(_group._objectGroupTitle, _group._objectUpperRoundGroupTitle, _group._objectCheerUserName);
			MatchInfoLabels(Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaTournamentMatchInfoItem").AddComponent<ArenaTournamentMatchInfoItem>()));
			Kit.Fill(Resource("Prefabs/TopRankingUI/TopRankingSeasonGridItem").AddComponent<TopRankingSeasonGridItem>());
			// The popular characters' rows (a hero each; the duels' and the world boss's lists): rank, change and name labels, icon and star images, a gauge a week (its
			// title and value labels, their sort) and the five skill icons' anchors.
			GameObject _popularRow = Resource("Prefabs/PopularCharWindow/PopularCharGridItem");
			PopularCharGridItem _popular = _popularRow.AddComponent<PopularCharGridItem>();
			_popular._objectGaugeArray = new GameObject[(int)PopularCharWeekType.PCWT_MAX];
			for (int i = 0; i < _popular._objectGaugeArray.Length; ++i)
			{
				PopularCharGauge _gauge = Part<PopularCharGauge>(_popularRow, "Gauge" + i);
				Kit.Labels(_gauge._objectTitle, _gauge._objectValue);
				Kit.Fill(_gauge.gameObject.AddComponent<ChildLabelSort>());
				_popular._objectGaugeArray[i] = _gauge.gameObject;
			}
			_popular._transformSkillIcons = new Transform[5];
			for (int i = 0; i < _popular._transformSkillIcons.Length; ++i)
			{
				_popular._transformSkillIcons[i] = Kit.Child(_popularRow, "SkillIcon" + i, true).transform;
			}
			Kit.Fill(_popular);
			Kit.Labels(_popular._objectRank, _popular._objectChange, _popular._objectCharName);
			Kit.Sprites(_popular._objectCharIcon, _popular._objectCharStarIcon);
			// The duel history's rows (a battle each): its slide-in, names and result labels, the result's sprite names.
			GameObject _duelRow = Resource("Prefabs/DuelGUI/DuelGridItem");
			DuelHistoryGridItem _duelItem = _duelRow.AddComponent<DuelHistoryGridItem>();
			_duelItem._anim = _duelRow.AddComponent<Animation>();
			Kit.Fill(_duelItem);
			// The duel reward list's rows (a tier each): the tier's icon, its labels' sort, and its background's sprites (a
			// tier's, and in the week's list the player's own tier's).
			GameObject _tierRow = Resource("Prefabs/DuelGUI/DuelRankingRewardItem");
			Kit.Fill(_tierRow.AddComponent<ChildLabelSort>());
			DuelRankingRewardItem _tierReward = Kit.Fill(_tierRow.AddComponent<DuelRankingRewardItem>());
			Kit.Sprites(_tierReward._objectTierIcon);
			_tierReward._defaultBack = "list_tier_back";
			_tierReward._pointBack = "list_tier_back_point";
			// The arena window's reward list rows (a tier each), phase rows and registered-character select rows (four a row).
			// Their labels take their texts (SetText).
			Kit.Labels(Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaRankingRewardItem").AddComponent<ArenaRankingRewardItem>())._objectTierName);
			ArenaPhaseGridItem _phase = Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaPhaseGridItem").AddComponent<ArenaPhaseGridItem>());
			Kit.Labels(_phase._objectPhaseIndex, _phase._objectPhaseTime, _phase._objectPhaseState);
			// The arena AI list's rows (an AI each), their stage name and rating labels.
			ArenaAIListItem _ai = Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaAIListItem").AddComponent<ArenaAIListItem>());
			Kit.Labels(_ai._objectStageName, _ai._objectRating);
			GameObject _selectRow = Resource("Prefabs/ArenaGUI/ArenaUsableCharSelectGridItem_x4");
			GridItemListOut _selectCells = _selectRow.AddComponent<GridItemListOut>();
			_selectCells._itemList = new GameObject[4];
			for (int i = 0; i < _selectCells._itemList.Length; ++i)
			{
				// Its name's colours by star (1-7), read as star - 1; the name takes its text.
				ArenaUsableCharSelectGridItem _cell = Part<ArenaUsableCharSelectGridItem>(_selectRow, "Item" + i);
				_cell._colorNormalChar = Kit.NameColors(Kit.NameNormal);
				_cell._colorAwakeChar = Kit.NameColors(Kit.NameAwake);
				_cell._colorAwakenCompletChar = Kit.NameColors(Kit.NameAwakenComplete);
				Kit.Labels(_cell._objectCharName);
				_selectCells._itemList[i] = _cell.gameObject;
			}

			// The battle scene's match effects (the duel's ranks take their texts, its tier icons their images; the replay's players'
			// names their texts) and the arena's input delay pop-up.
			BattleReadyExtendDuelMatchEffect _match = Kit.Fill(Resource("Prefabs/Effect/DuelMatchEffect").AddComponent<BattleReadyExtendDuelMatchEffect>());
			Kit.Labels(_match._objectBlueRank, _match._objectRedRank);
			Kit.Sprites(_match._objectBlueTierIcon, _match._objectRedTierIcon);
			BattleReadyExtendArenaHistoryMatchEffect _replayMatch = Kit.Fill(Resource("Prefabs/Effect/ArenaHistoryMatchEffect").AddComponent<BattleReadyExtendArenaHistoryMatchEffect>());
			Kit.Labels(_replayMatch._objectBlueID, _replayMatch._objectRedID);
			// A replay's end: each side's rank takes its text, its leader's portrait and tier icon their images.
			HistoryBattleEnd _historyEnd = Kit.Fill(Resource("Prefabs/DuelGUI/HistoryBattleEnd").AddComponent<HistoryBattleEnd>());
			Kit.Labels(_historyEnd._objectBlueRank, _historyEnd._objectRedRank);
			Kit.Sprites(_historyEnd._objectBlueChar, _historyEnd._objectRedChar, _historyEnd._objectBlueTierIcon, _historyEnd._objectRedTierIcon);
			Kit.Fill(Resource("Prefabs/BattleReadyGUI/ArenaMatchEffect").AddComponent<BattleReadyExtendArenaMatchEffect>());
			Kit.Labels(Kit.Fill(Resource("Prefabs/BattleReadyGUI/ArenaDelayPopup").AddComponent<BattleReadyExtendArenaDelayPopup>())._objectDelayText);
			// The arena battle's order slots (their numbers take their texts) and usable character slots.
			Kit.Labels(Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaBattleSequenceItem").AddComponent<ArenaBattleSequenceItem>())._objectSequenceText);
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaBattleUsableCharIcon").AddComponent<ArenaBattleUsableCharIcon>());
			// The arena battle's emoticon cells (their tap sends the emoticon) and the emoticons of the table, which play as they show.
			Resource("Prefabs/ArenaGUI/ArenaBattleEmoticonGridItem").AddComponent<ArenaBattleEmoticonGridItem>();
			foreach (string _emoticon in new[] { "ArenaEmoticon1", "ArenaEmoticon2" })
			{
				GameObject _prefab = Bundle(_emoticon);
				_prefab.AddComponent<ArenaEmoticonAnimationPlay>()._animation = _prefab.AddComponent<Animation>();
			}
			// A watched tournament match's end: its banner and the tournament table's result NPC.
			Bundle("result_effect_arena_observer_battle_end");
			Bundle("npc54_6");

			GameObject _row = Resource("Prefabs/TopRankingUI/TopRankingGridItem");
			TopRankingGridItem _item = _row.AddComponent<TopRankingGridItem>();
			TopRankingGridItemRank _rank = Part<TopRankingGridItemRank>(_row, "RankItem");
			_rank._sort = Kit.Fill(_rank.gameObject.AddComponent<ChildLabelSort>());
			_item._objectRankItem = _rank.gameObject;
			_item._objectIconParent = Part<TopRankingGridItemIcon>(_row, "IconParent").gameObject;
			Kit.Fill(_item);
			// The ranking row's labels take their texts.
			Kit.Labels(_item._objectName, _item._objectLevel, _item._objectSubText, _item._objectScore, _rank._objectRank, _rank._objectCahnge, _rank._objectSeason, _rank._objectWinningStreak);
			Kit.Sprites(_item._objectTierIcon);
		}

		/// <summary>A tournament match item's labels (its players' names, ranks and empty states) take their texts.</summary>
		public static ArenaTournamentMatchInfoItem MatchInfoLabels(ArenaTournamentMatchInfoItem _item)
		{
			Kit.Labels(_item._objectPlayerName1, _item._objectPlayerRank1, _item._objectEmptyState1, _item._objectPlayerName2, _item._objectPlayerRank2, _item._objectEmptyState2);
			return _item;
		}
	}
}
