// The arena's, duel's, new-star duel's and mode rankings' prefabs: blank placeholders with the scripts
// the code takes from them (tier icons, newbie windows, ranking rows, ban icons; the friendly-match,
// battle history and tournament rows, the replay's match effect and end banner).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterPvp()
		{
			Kit.Fill(Resource("Prefabs/Icon/DuelTierIcon").AddComponent<DuelTierIcon>());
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
			Kit.Fill(Resource("Prefabs/DuelGUI/DuelNewbieWindow").AddComponent<DuelNewbieWindow>())._npcPrefabsName = "npc1_6";
			NewStarDuelNewbieWindow _newStarNewbie = Kit.Fill(Resource("Prefabs/NewStarDuelGUI/NewStarDuelNewbieWindow").AddComponent<NewStarDuelNewbieWindow>());
			_newStarNewbie._npcPrefabsName = "npc1_6";
			// The guide's name and line (local text codes of this project's texts).
			_newStarNewbie._npcNameCode = 2863;
			_newStarNewbie._npcMentCode = 2864;
			Kit.Fill(Resource("Prefabs/NewStarDuelGUI/NewStarDuelBanCharIcon").AddComponent<NewStarDuelBanCharIcon>());
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaFriendlyMatchGridItem").AddComponent<ArenaFriendlyMatchGridItem>());
			Kit.Fill(Resource("Prefabs/BattleHistory/BattleHistoryTabItem").AddComponent<BattleHistoryTabItem>());
			Kit.Fill(Resource("Prefabs/BattleHistory/ArenaBattleHistoryGridItem").AddComponent<ArenaBattleHistoryGridItem>());
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaTournamentGroupGridItem").AddComponent<ArenaTournamentGroupGridItem>());
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaTournamentMatchInfoItem").AddComponent<ArenaTournamentMatchInfoItem>());
			Kit.Fill(Resource("Prefabs/TopRankingUI/TopRankingSeasonGridItem").AddComponent<TopRankingSeasonGridItem>());
			// The arena window's reward list rows (a tier each), phase rows and registered-character select rows (four a row).
			// Their labels take their texts (SetText).
			Kit.Labels(Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaRankingRewardItem").AddComponent<ArenaRankingRewardItem>())._objectTierName);
			ArenaPhaseGridItem _phase = Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaPhaseGridItem").AddComponent<ArenaPhaseGridItem>());
			Kit.Labels(_phase._objectPhaseIndex, _phase._objectPhaseTime, _phase._objectPhaseState);
			// The arena AI list's rows (an AI each).
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaAIListItem").AddComponent<ArenaAIListItem>());
			GameObject _selectRow = Resource("Prefabs/ArenaGUI/ArenaUsableCharSelectGridItem_x4");
			GridItemListOut _selectCells = _selectRow.AddComponent<GridItemListOut>();
			_selectCells._itemList = new GameObject[4];
			for (int i = 0; i < _selectCells._itemList.Length; ++i)
			{
				// Its name's colours by star (1-7), read as star - 1; the name takes its text.
				ArenaUsableCharSelectGridItem _cell = Part<ArenaUsableCharSelectGridItem>(_selectRow, "Item" + i);
				_cell._colorNormalChar = new Color[7];
				_cell._colorAwakeChar = new Color[7];
				_cell._colorAwakenCompletChar = new Color[7];
				Kit.Labels(_cell._objectCharName);
				_selectCells._itemList[i] = _cell.gameObject;
			}

			// The battle scene's match effects and the arena's input delay pop-up.
			Kit.Fill(Resource("Prefabs/Effect/DuelMatchEffect").AddComponent<BattleReadyExtendDuelMatchEffect>());
			Kit.Fill(Resource("Prefabs/Effect/ArenaHistoryMatchEffect").AddComponent<BattleReadyExtendArenaHistoryMatchEffect>());
			Kit.Fill(Resource("Prefabs/DuelGUI/HistoryBattleEnd").AddComponent<HistoryBattleEnd>());
			Kit.Fill(Resource("Prefabs/BattleReadyGUI/ArenaMatchEffect").AddComponent<BattleReadyExtendArenaMatchEffect>());
			Kit.Fill(Resource("Prefabs/BattleReadyGUI/ArenaDelayPopup").AddComponent<BattleReadyExtendArenaDelayPopup>());
			// The arena battle's order slots and usable character slots.
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaBattleSequenceItem").AddComponent<ArenaBattleSequenceItem>());
			Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaBattleUsableCharIcon").AddComponent<ArenaBattleUsableCharIcon>());

			GameObject _row = Resource("Prefabs/TopRankingUI/TopRankingGridItem");
			TopRankingGridItem _item = _row.AddComponent<TopRankingGridItem>();
			TopRankingGridItemRank _rank = Part<TopRankingGridItemRank>(_row, "RankItem");
			_rank._sort = Kit.Fill(_rank.gameObject.AddComponent<ChildLabelSort>());
			_item._objectRankItem = _rank.gameObject;
			_item._objectIconParent = Part<TopRankingGridItemIcon>(_row, "IconParent").gameObject;
			Kit.Fill(_item);
			// The ranking row's labels take their texts.
			Kit.Labels(_item._objectName, _item._objectLevel, _item._objectSubText, _item._objectScore, _rank._objectRank, _rank._objectCahnge, _rank._objectSeason, _rank._objectWinningStreak);
		}
	}
}
