// The lobby's campaign: the stage starter (CampaignStageStarter), the campaign window
// (CampaignChapterSelect, UIMoveController slots 1 and 44) with its chapter map (_objectCampaignMap)
// and its stage window (CampaignContain, CampaignItemList), the repeat-battle and background-battle
// windows, and the lobby's deck windows; the lobby's campaign button and the window's season change.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyCampaign()
		{
			GameObject _root = Child(s_modals, "Campaign", true);
			GameObject _msgBox = MessageBoxObject<MessageBox>(_root, "CampaignMessageBox");
			GameObject _largeTalk = Found(LargeTalkWindowObject(_root));

			CampaignStageStarter _starter = Add<CampaignStageStarter>(Child(_root, "CampaignStageStarter", true));
			_starter._objectMsgBox = _msgBox;
			_starter._objectLargeTalkWindow = _largeTalk;
			_starter._objectUiMoveController = s_uiMoveController.gameObject;
			s_uiMoveController._objectCampaignStageStarter = _starter.gameObject;

			// The campaign window: the chapter map, and the stage window the map's chapter opens.
			GameObject _window = Child(_root, "CampaignWindow", false);
			CampaignChapterSelect _select = Add<CampaignChapterSelect>(_window);
			// Its close (the back key's OnClose), as a main window's.
			Fill(Add<BackButtonSetter>(_window));
			_select._objectStageStarter = _starter.gameObject;
			_select._objectMsgBox = _msgBox;
			_select._objectLargeTalkWindow = _largeTalk;

			CampaignChapterItemList _map = Add<CampaignChapterItemList>(Child(_window, "CampaignMap", true));
			_map._objectOwner = _window;
			_map._camera = Add<Camera>(Child(_map.gameObject, "MapCamera", true));
			Fill(_map);
			_select._objectChapterList = _map.gameObject;
			s_uiMoveController._objectCampaignMap = _map.gameObject;

			GameObject _modal = Child(_window, "CampaignModal", false);
			CampaignTabWindow _tabs = StageWindow(_modal, _starter.gameObject, _msgBox, _largeTalk);
			_select._campaignModal = _modal;
			_select._campaignContain = _modal;
			_select._chapterTabWindow = _tabs.gameObject;
			// The window's season change: it offers the other season through UIMoveController (season 2 with its lock).
			CampaignModeSeasonChangeButtonLink _change = AddChild<CampaignModeSeasonChangeButtonLink>(_window, "SeasonChangeButton", false);
			_change._objectParent = _window;
			_change._objectUIMoveController = s_uiMoveController.gameObject;
			// Its lock's caution and the season's title take their texts (SetText).
			Labels(_change._objectCoution, _change._objectSeasonTitleText);
			_select._objectSeasonChangeButton = _change.gameObject;
			Fill(_select);
			// The previous and next chapter buttons, on its interface (shown once the window has opened, before the buttons take
			// their state): each tap moves the map to the chapter before or after (up to the player's current one).
			foreach ((GameObject _button, string _handler) in new[] { (_select._objectPrevButton, "OnClickPrevChapter"), (_select._objectNextButton, "OnClickNextChapter") })
			{
				_button.transform.SetParent(_select._objectInterface.transform, false);
				Tap(_button, _select, _handler);
			}
			SeasonStarInfo(_select._objectSeasonStarInfo);
			Slot(UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY, _window);
			Slot(UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY, _window);
			MainWindow(LobbyWindowType.LWT_CAMPAIGN_SEASON1, _window);
			MainWindow(LobbyWindowType.LWT_CAMPAIGN_SEASON2, _window);
			// The lobby's campaign button: season 1's entry, which opens the campaign window.
			CampaignModeSeasonButtonLink _seasonButton = AddChild<CampaignModeSeasonButtonLink>(s_modals.transform.parent.gameObject, "CampaignButton", false);
			_seasonButton._seasonType = CampaignModeSeasonType.CMST_SEASON_1;
			_seasonButton._objectCampaignModeGUI = _window;
			// Its season's name and title take their texts (SetText), its banner its image (ChangeSpriteByPath).
			Labels(_seasonButton._objectSeasonText, _seasonButton._objectSeasonTitleText);
			Sprites(_seasonButton._objectBackground);
			_seasonButton.gameObject.SetActive(true);

			// Repeat battles and background battles (found by name).
			Found(AddChild<BattleRepeatWindow>(s_modals, "BattleRepeatWindow", false).gameObject);
			Found(BackgroundBattleWindowObject(s_modals));
		}

		/// <summary>_count inactive children named _name0.._name(n-1).</summary>
		static GameObject[] Children(GameObject _parent, string _name, int _count)
		{
			GameObject[] _objects = new GameObject[_count];
			for (int i = 0; i < _count; i++)
			{
				_objects[i] = Child(_parent, _name + i, false);
			}
			return _objects;
		}

		/// <summary>
		/// The campaign's stage window on _modal (closed by the OnClose its tab window's close sends): CampaignContain with its
		/// stage grid (CampaignItemList), the caution of a level not yet open, and its difficulty tabs (CampaignTabWindow, each
		/// selecting its level in the window); its battle button sends the stage to the stage starter. Returns the tab window.
		/// </summary>
		static CampaignTabWindow StageWindow(GameObject _modal, GameObject _starter, GameObject _msgBox, GameObject _largeTalk)
		{
			Add<ModalWindow>(_modal);
			CampaignContain _contain = Add<CampaignContain>(_modal);
			_contain._objectStageStarter = _starter;
			_contain._objectMessageBox = _msgBox;
			_contain._objectLargeTalkWindow = _largeTalk;
			_contain._objectWindowffect = Children(_modal, "WindowEffect", 3);
			_contain._objectWindowLineffect = Children(_modal, "WindowLineEffect", 3);
			CampaignItemList _grid = Add<CampaignItemList>(Child(_modal, "Grid", true));
			_grid._ownerWindow = _modal;
			Fill(_grid);
			// Its Awake (run here, the grid out of the hidden window for it) wires its pooled rows, active as the row prefab is
			// (a hidden row takes no message); the rows then hide until its chapter's list shows them.
			_grid.transform.SetParent(null, false);
			foreach (CampaignStageGridItem _row in _grid.GetComponentsInChildren<CampaignStageGridItem>())
			{
				_row.gameObject.SetActive(false);
			}
			_grid.transform.SetParent(_modal.transform, false);
			_contain._objectGrid = _grid.gameObject;
			Fill(_contain);
			CampaignNpc(_contain._objectNpcStroy);
			Labels(_contain._objectCoutionText, _contain._objectBattleButton, _contain._objectStarCountLabel, _contain._objectChapterLabel, _contain._objectChapterNameLabel);
			CampaignTabWindow _tabs = Add<CampaignTabWindow>(Child(_modal, "LevelTab", true));
			_tabs._objectModal = _modal;
			_tabs._objectMessageBox = _msgBox;
			_tabs._objectButtonList = new GameObject[(int)StageLevelValue.SLV_LEVEL_MAX];
			for (int i = 0; i < _tabs._objectButtonList.Length; i++)
			{
				CampaignTabButton _button = AddChild<CampaignTabButton>(_tabs.gameObject, "LevelButton" + i, true);
				Add<BoxCollider>(_button.gameObject);
				_button._uniqueIndex = (StageLevelValue)i;
				_button._containObejct = _modal;
				_tabs._objectButtonList[i] = _button.gameObject;
			}
			return _tabs;
		}
	}
}
