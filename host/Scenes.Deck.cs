// The lobby's deck set-up: one deck batch (DeckBatchManager with the owner's grid, its maps, camera and
// tile transforms) shared by the duel, new-star duel, territory defence and guild war lobby windows, and its extended
// window (ExtendDeckBatchWindow) with the lobby's ready window (BattleReadyExtendWindow: saved decks,
// the saved-deck save window CustomDeckSaveWindow, the duel deck save) that the deck batch forwards to.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Called after the other lobby hooks: it points their deck-placing windows at this batch.</summary>
		static void BuildLobbyDeck()
		{
			GameObject _root = Child(s_modals, "DeckBatch", true);
			GameObject _batchObject = Child(_root, "DeckBatchManager", false);
			DeckBatchManager _batch = Add<DeckBatchManager>(_batchObject);
			// The drag item the batch asks for (CreateDragItem) and the touches on its grid; the touches start off, as in scene 7.
			GameGridTouchManager _touch = Add<GameGridTouchManager>(_batchObject);
			_touch.enabled = false;
			// The grid beside the batch, inactive: the batch activates it (and so wakes it) before it lays the deck out.
			BattleGridBatch _grid = BattleGrid(_root, "GridBlue", TeamType.TEAM_BLUE, _batchObject);
			_grid.gameObject.SetActive(false);
			_batch._objectGridBlue = _grid.gameObject;
			_batch._transformGridBlue = _grid.transform;
			Fill(_batch);
			// The set effect shown when the placed characters form a set.
			SetEffectWidget(_batch._objectGameWidgetSetBlue);
			Fill(Add<TiledMapChanger>(_batch._objectTiledMap))._objectTiled1List = new GameObject[0];

			GameObject _extendObject = Child(_root, "ExtendDeckBatchWindow", false);
			ExtendDeckBatchWindow _extend = Add<ExtendDeckBatchWindow>(_extendObject);
			_extend._objectDeckBatchManager = _batchObject;
			BattleReadyExtendWindow _ready = LobbyReadyWindow(_extendObject, _batchObject, _grid.gameObject);
			_extend._objectBattleReadyExtendWindow = _ready.gameObject;
			_batch._objectExtendDeckBatchWindow = _extendObject;
			_touch._objectBattleReadyExtendWindow = _ready.gameObject;
			Fill(_touch);

			// The windows that place the deck on this batch, with the camera and tile moves they send it (a serialized
			// class the scene holds, which Fill gave its defaults: the new-star duel's batch type is its own).
			DuelModeWindow _duel = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_DUEL_MAIN].GetComponent<DuelModeWindow>();
			_duel._objectDeckBatchManager = _batchObject;
			GameObject _newStarWindow = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN];
			NewStarDuelWindow _newStar = _newStarWindow.GetComponent<NewStarDuelWindow>();
			_newStar._objectDeckBatchManager = _batchObject;
			_newStar._camModeData._deckBatchType = DeckBatchType.DBT_NEWSTAR_DUEL;
			_ready._objectNewStarDuelWindow = _newStarWindow;
			TerritorialExpansion _territory = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_TERRITORY].GetComponent<TerritorialExpansion>();
			TerritoryDefenceRelocationWindow _relocation = _territory._objectTerritoryDefenceRelocationWindow.GetComponent<TerritoryDefenceRelocationWindow>();
			_relocation._objectDeckBatchManager = _batchObject;
			_relocation._objectExtendDeckBatchWindow = _extendObject;
			_batch._objectTerritoryDefenceRelocationWindow = _relocation.gameObject;
			// The guild war lobby's state changer, whose lobby shows (and asks for its members' deck marks) once the batch hides.
			s_modals.GetComponentInChildren<GuildBattleLobbyStateChanger>(true)._objectDeckBatchManager = _batchObject;
		}

		/// <summary>A team's set effect pop-up (GameWidgetSetEffect) on _object, shown when its placed characters form a set: its set item (GameEffectWidget) names the set.</summary>
		static GameObject SetEffectWidget(GameObject _object)
		{
			GameWidgetSetEffect _setEffect = Fill(Add<GameWidgetSetEffect>(_object));
			Fill(Add<GameEffectWidget>(_setEffect._objectTeamSetItem)).gameObject.SetActive(true);
			return _object;
		}

		/// <summary>
		/// A team set effect widget (GameWidgetTeamSetEffect) under _parent, which takes a team (UpdateSetEffectList) or a character
		/// (its set's count) and hands each team's sets to that team's list of set icons (BattleReadyExtendPlayerDeckEffectList),
		/// whose icons' taps open their tooltips through _readyWindow.
		/// </summary>
		static GameWidgetTeamSetEffect TeamSetEffect(GameObject _parent, string _name, GameObject _readyWindow)
		{
			GameWidgetTeamSetEffect _setList = Add<GameWidgetTeamSetEffect>(Child(_parent, _name, true));
			foreach (TeamType _team in new[] { TeamType.TEAM_BLUE, TeamType.TEAM_RED })
			{
				BattleReadyExtendPlayerDeckEffectList _icons = AddChild<BattleReadyExtendPlayerDeckEffectList>(_setList.gameObject, _team == TeamType.TEAM_BLUE ? "BlueDeckEffectList" : "RedDeckEffectList", true);
				_icons._teamType = _team;
				_icons._battleReadyExtendWindow = _readyWindow;
				if (_team == TeamType.TEAM_BLUE)
				{
					_setList._objectBlueDeckEffectList = _icons.gameObject;
				}
				else
				{
					_setList._objectRedDeckEffectList = _icons.gameObject;
				}
			}
			return _setList;
		}

		/// <summary>
		/// The lobby's ready window, active under the extended window: its field control (the owner's grid, the
		/// deck batch as its game manager), tooltips, black back, set effect list, the saved-deck save window, and its
		/// character and saved-deck lists; the lobby's message box.
		/// </summary>
		static BattleReadyExtendWindow LobbyReadyWindow(GameObject _parent, GameObject _batchObject, GameObject _gridBlue)
		{
			GameObject _object = Child(_parent, "BattleReadyExtendWindow", true);
			BattleReadyExtendWindow _ready = Add<BattleReadyExtendWindow>(_object);
			_ready._objectGameManager = _batchObject;
			BattleReadyExtendFieldControll _field = Add<BattleReadyExtendFieldControll>(_object);
			_field._objectGameManager = _batchObject;
			_field._objectBlueTeamGrid = _gridBlue;
			BattleReadyExtendModeToolTip _toolTip = Fill(Add<BattleReadyExtendModeToolTip>(_object));
			Add<AutoDeckBatchTip>(_toolTip._objectAutoDeckBatchTip)._objectBattleReadyExtendWindow = _object;
			Fill(_toolTip._objectAutoDeckBatchTip.GetComponent<AutoDeckBatchTip>());
			// The hero tooltip (a listed hero's), which slides in, and the state tip (each state's help line), as the battle scene's.
			SlotToolTip(_toolTip._objectSkillTooltip, _batchObject, _object);
			BattleReadyExtendStateTip _stateTip = Add<BattleReadyExtendStateTip>(_toolTip._objectBattleReadyStateTip);
			_stateTip._objectBattleReadyTip = _toolTip._objectBattleReadyTip;
			Fill(_stateTip);
			Fill(Add<BattleReadyExtendBlackBack>(_object));
			// The set effect list: the team widget that takes the team and hands each team's sets to its list of set icons.
			_ready._objectDeckEffectList = TeamSetEffect(_object, "DeckEffectList", _object).gameObject;
			// The set's tooltip that a set icon's tap opens (found by name), as the battle's ready window has.
			Found(AddChild<DeckSetTooltip>(_object, "TeamSetEffectTooltip", false).gameObject);

			_ready._objectCustomBatchSaveWindow = ReadyDeckSaveWindow(_object);
			ReadyWindowLists(_ready);
			// The main buttons as the battle scene's, the duel's, the territory defence's and the guild war defence deck's save and
			// revert sending the window theirs.
			ReadyMainButtons(_ready);
			BattleReadyExtendMainButtons _buttons = _ready._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>();
			Add<UIButton>(_buttons._objectDuelDeckSave).onClick.Add(new EventDelegate(_ready, "OnExtendDuelDeckSave"));
			Add<UIButton>(_buttons._objectDuelDeckRevert).onClick.Add(new EventDelegate(_ready, "OnExtendRevertDuelDeck"));
			Add<UIButton>(_buttons._objectTerritorialDefenceSave).onClick.Add(new EventDelegate(_ready, "OnTerritorialDefenceDeckSave"));
			Add<UIButton>(_buttons._objectTerritorialDefenceRevert).onClick.Add(new EventDelegate(_ready, "OnTerritorialDefenceDeckRevert"));
			Add<UIButton>(_buttons._objectGuildwarDefenceSave).onClick.Add(new EventDelegate(_ready, "OnGuildwarDefenceDeckSave"));
			Add<UIButton>(_buttons._objectGuildwarDefenceRevert).onClick.Add(new EventDelegate(_ready, "OnGUildwarDefenceDeckRevert"));
			// Each takes its state (SetButtonEnable: its collider off while the deck is unchanged), each save its selection (SetSelected).
			foreach (GameObject _button in new[] { _buttons._objectDuelDeckSave, _buttons._objectDuelDeckRevert, _buttons._objectTerritorialDefenceSave,
				_buttons._objectTerritorialDefenceRevert, _buttons._objectGuildwarDefenceSave, _buttons._objectGuildwarDefenceRevert })
			{
				Add<ButtonEnable>(_button)._collider = Add<BoxCollider>(_button);
			}
			SelectButton(_buttons._objectDuelDeckSave);
			SelectButton(_buttons._objectTerritorialDefenceSave);
			SelectButton(_buttons._objectGuildwarDefenceSave);
			// The deck checks' messages (the same character twice, the deck's count and cost) show in the lobby's message box.
			_ready._objectMsgBox = Lobby("MessageBox");
			Fill(_ready);
			return _ready;
		}
	}
}
