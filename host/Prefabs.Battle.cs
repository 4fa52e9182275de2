// The battle scene's prefabs: the grid tile and the character on it (with the parts its turn sends
// messages to), the drag item, the turn order icon, the ready window's list rows, the result's character
// exp icon, the pause window's deck slot and its icon, the campaign map's tiles and stage items, the level-up
// effect, and the bundle objects the turn and result steps load (focus markers, result stars, effects and
// illustrations).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterBattle()
		{
			GameObject _gridItem = Resource("Prefabs/Play/BattleGridItem");
			Kit.Fill(_gridItem.AddComponent<BattleGridTouch>());
			// The selectable cells' pulse (a placement's cell choice): its fades take time, as each starts the other.
			BattleGridSelecting _selecting = Kit.Fill(_gridItem.AddComponent<BattleGridSelecting>());
			_selecting._fadeInDuration = 0.5f;
			_selecting._fadeOutDuration = 0.5f;
			// A placed hero's highlight (a press on it): its fades take time too.
			BattleGridTarget _target = Kit.Fill(_gridItem.AddComponent<BattleGridTarget>());
			_target._fadeInDuration = 0.5f;
			_target._fadeOutDuration = 0.5f;
			Kit.Fill(_gridItem.AddComponent<BattleGridFormation>())._formationPath = new string[(int)CharType.CT_MAX - 1];
			GameObject _additive = new GameObject("GridAdditive");
			_additive.transform.SetParent(_gridItem.transform, false);
			_additive.AddComponent<tk2dSprite>();
			Kit.Fill(_gridItem.AddComponent<GridItemListOut>())._itemList = new[] { _additive };

			GameObject _char = Resource("Prefabs/Play/BattleGridChar");
			Kit.Fill(_char.AddComponent<BattleCharBone>());
			Kit.Fill(_char.AddComponent<BattleCharTurn>());
			Kit.Fill(_char.AddComponent<BattleCharHealth>());
			Kit.Fill(_char.AddComponent<BattleCharEffect>());
			Kit.Fill(_char.AddComponent<BattleCharDie>());
			// Its cost and turn order, each in digit sprites.
			Kit.SpriteNumber(Kit.Fill(_char.AddComponent<BattleCharCost>())._objectCost, 2);
			Kit.SpriteNumber(Kit.Fill(_char.AddComponent<BattleCharSequence>())._objectNumber, 2);
			Kit.Fill(_char.AddComponent<BattleCharSelecting>());
			Kit.Fill(_char.AddComponent<BattleCharColor>());
			Kit.Fill(_char.AddComponent<BattleCharDepthZero>());
			Kit.Fill(_char.AddComponent<BattleCharDisabled>());
			// One part a hidden type (shadow, cost, disabled, drag mark, health, sequence, buff), as the world boss hides them.
			Kit.Fill(_char.AddComponent<BattleCharInactiveObject>())._objectInactiveArray = Parts(_char, "InactivePart", 7);
			Kit.Fill(_char.AddComponent<BattleCharMove>());
			Kit.Fill(_char.AddComponent<BattleCharAnim>());
			Kit.Fill(_char.AddComponent<BattleCharProjectiles>());
			Kit.Fill(_char.AddComponent<BattleCharSound>());
			Kit.Fill(_char.AddComponent<BattleCharBuff>());
			Kit.Fill(_char.AddComponent<BattleGridTouch>());

			Kit.SpriteNumber(Kit.Fill(Resource("Prefabs/Play/BattleCharDragItem").AddComponent<BattleCharDragItem>())._objectSequenceNumber, 2);
			// A hero's idle art that the drag item of a press loads, where the hero's design row names none.
			Bundle("none");
			GameObject _icon = Resource("Prefabs/Play/GameWidgetCharIcon");
			GameWidgetCharIcon _charIcon = _icon.AddComponent<GameWidgetCharIcon>();
			_charIcon._objectCharIcon = Part<UISprite>(_icon, "_objectCharIcon").gameObject;
			// Its portrait takes the character's image (ChangeSpriteByPath) on the sprite the icon flips.
			_charIcon._objectCharIcon.AddComponent<nguiSpriteChanger>()._uiSprite = _charIcon._objectCharIcon.GetComponent<UISprite>();
			Kit.Fill(_charIcon);

			// The ready window's list rows: an owned character to place (it makes its CharIcon) and a saved deck.
			Kit.Fill(Resource("Prefabs/BattleReadyGUI/BattleReadyExtendCharIcon").AddComponent<BattleReadyExtendCharIcon>());
			GameObject _batchIcon = Resource("Prefabs/Icon/BatchIcon");
			Kit.Fill(_batchIcon.AddComponent<BatchIcon>());
			_batchIcon.AddComponent<IconSelectTrigger>();
			// A placed character's exp on the result's bottom row.
			Kit.Sprites(Kit.Fill(Resource("Prefabs/GameGUI/ResultCharIcon").AddComponent<ResultCharIcon>())._objectCharIcon);
			// The bonus exp tooltip's row: its icon, EXP, bonus name and contents, the max-level count (shown for its bonus) and
			// its line (hidden on the last row).
			BonusExpToolTipItem _bonusRow = Kit.Fill(Resource("Prefabs/CampaignGUI/BonusExpTooltipItem").AddComponent<BonusExpToolTipItem>());
			Kit.Sprites(_bonusRow._objectExpIcon);
			Kit.Labels(_bonusRow._objectExp, _bonusRow._objectBonusName, _bonusRow._objectBonusContents, _bonusRow._objectMaxLevelCount);
			_bonusRow._objectMaxLevelCount.SetActive(false);
			_bonusRow._objectLineImage.SetActive(true);

			GameObject _tile = Resource("Prefabs/CampaignGUI/CampaignModeTile");
			Kit.Fill(_tile.AddComponent<CampaignModeTile>())._objectStars = Parts(_tile, "Star", (int)StageLevelValue.SLV_LEVEL_MAX);
			Kit.Sprites(_tile.GetComponent<CampaignModeTile>()._objectStars);
			CampaignStageGridItem _stageItem = Kit.Fill(Resource("Prefabs/CampaignGUI/CampaignListItem").AddComponent<CampaignStageGridItem>());
			_stageItem._colorStageLevel = new Color[(int)StageLevelValue.SLV_LEVEL_MAX];
			_stageItem._spriteStageLevelBackgroundName = new string[(int)StageLevelValue.SLV_LEVEL_MAX];
			// The row's title: its stage's number (SetStageTitle) or the boss's mark, and its three stars (SetStar).
			CampaignStageTitle _stageTitle = Kit.Fill(_stageItem._objectStageTitle.AddComponent<CampaignStageTitle>());
			_stageTitle._objectStars = Parts(_stageItem._objectStageTitle, "Star", 3);
			Kit.Labels(_stageTitle._objectTitle);
			_stageItem._objectStageTitle.SetActive(true);
			// Its chance and first-win marks take their boxes' images.
			Kit.Sprites(_stageItem._objectChance, _stageItem._objectFirstReward);
			BattleLogItemPrefab();
			Resource("Prefabs/CampaignGUI/CampaignChar");
			// A slot of the pause window's decks, which makes its character icon (whose boss line and picture the slot sets);
			// its sequence label and background take their sprites.
			BattlePauseDeckSlot _pauseSlot = Kit.Fill(Resource("Prefabs/BattlePauseGUI/BattlePauseSlot").AddComponent<BattlePauseDeckSlot>());
			Kit.Labels(_pauseSlot._objectSequenceLabel);
			Kit.Sprites(_pauseSlot._objectSequenceLabel, _pauseSlot._objectBackGroundSprite);
			GameObject _extendIcon = Resource("Prefabs/Icon/ExtendCharIcon");
			Kit.Fill(_extendIcon.AddComponent<IconStageBoss>());
			Kit.Sprites(Kit.Fill(_extendIcon.AddComponent<IconChar>())._objectChar);
			// The level-up window's effect (its NPC, npc1_6, is the prologue's).
			Resource("Prefabs/Effect/levelup_eff");

			RegisterBattleReady();

			foreach (string _name in new[] { "Focus", "FocusUnion", "FocusResult", "AttackMark1", "AttackMark2", "AttackMarkLine",
				"result_effect_battle_end", "result_effect_star_1", "result_effect_star_2", "result_effect_star_3", "result_effect_win", "result_effect_lose",
				"result_particle_win", "result_particle_lose",
				"result_illust_char_elin1", "result_illust_char_elin2", "result_illust_char_elin3", "result_illust_char_elin_lose" })
			{
				Bundle(_name);
			}
		}

		/// <summary>_count inactive children of a placeholder, for an array field the code indexes.</summary>
		static GameObject[] Parts(GameObject _prefab, string _name, int _count)
		{
			GameObject[] _parts = new GameObject[_count];
			for (int i = 0; i < _count; i++)
			{
				_parts[i] = new GameObject(_name + i);
				_parts[i].transform.SetParent(_prefab.transform, false);
				_parts[i].SetActive(false);
			}
			return _parts;
		}
	}
}
