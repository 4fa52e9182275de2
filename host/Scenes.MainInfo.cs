// The lobby's main info parts: the quest button and the main quest guide that the quest helper opens (on the first
// lobby entry, from the button, and after a battle's result), with their lists, labels and buttons; the speech balloon;
// the territory looting's target on the top bar. Its hook also builds the parts of the other files of this feature
// (Scenes.Saving, Scenes.ReturnAttendance, Scenes.TutorialReplay, Scenes.CardParts, Scenes.UpdateNotice).
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyMainInfo(MainInfo _info, MainQuestHelper _quest)
		{
			MainQuestGuideWindow _guide = MainQuestGuide(_quest, s_uiMoveController.gameObject);
			// The quest button: its tap opens the guide on its quest; the guide's close sends it UpdateMission.
			MainQuestMenuButton _button = Add<MainQuestMenuButton>(_quest._objectQuestButton);
			_button._objectMainQuestWindow = _guide.gameObject;
			Fill(_button);
			Sprites(_button._objectNpcIcon);
			// The campaign window's quest button, as the lobby's: the window sends it its season's quest (GetCurrentMission) as it
			// opens.
			GameObject _campaignWindow = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY];
			MainQuestMenuButton _campaignButton = Add<MainQuestMenuButton>(_campaignWindow.GetComponent<CampaignChapterSelect>()._objectMainQuestButton);
			_campaignButton._objectMainQuestWindow = _guide.gameObject;
			Activate(Fill(_campaignButton));
			Sprites(_campaignButton._objectNpcIcon);
			BuildSettingsSavingMode();
			LobbyArarmObject(_info._objectLobbyArarm);
			BuildReturnAttendanceList();
			BuildTutorialReplay();
			BuildCardParts();
			BuildUpdateNotice();
			// The territory's looting target on the top bar (the territory sends SetTerritoryLootingInfo to the main info): the
			// enemy's name, and its info tap opens his player card.
			TerritoryLootingUserInfo _looting = AddChild<TerritoryLootingUserInfo>(_info.gameObject, "TerritoryLootingUserInfo", true);
			Labels(_looting._objectEnemyName);
			Fill(Add<ChildWidgetSort>(_looting.gameObject));
			PlayerCard(_looting.gameObject);
			_info._objectTerritoryLootingUserInfo = _looting.gameObject;
			s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_TERRITORY].GetComponent<TerritorialExpansion>()._objectMainInfo = _info.gameObject;
		}

		/// <summary>
		/// The lobby's speech balloon (LobbyArarm, shown at each lobby entry): the NPC (LobbyNpcController, the guide npc1_6
		/// by default) and the balloon (LobbySpeechBalloon, faded in by itself) with the stage's story text, the guide's
		/// name and the last stage's quick start through the lobby's stage starter; its NPC button opens the NPC change window.
		/// </summary>
		static void LobbyArarmObject(GameObject _object)
		{
			LobbyArarm _ararm = Add<LobbyArarm>(_object);
			LobbyNpcController _npc = NpcViewer(Child(_object, "LobbyNpc", false));
			_ararm._lobbyNpcObject = _npc.gameObject;
			LobbySpeechBalloon _balloon = Add<LobbySpeechBalloon>(Child(_object, "SpeechBalloon", false));
			_balloon._objectCampaignStageStarter = s_uiMoveController._objectCampaignStageStarter;
			_balloon._fadeInDelay = _balloon._fadeInDuration = 0.2f;
			_balloon._objectNpcChange = NpcChangeWindow(_object);
			Fill(_balloon);
			// Its voice button plays the chosen hero's voice (SetVoiceFile: his design's NPC) on a tap.
			LobbyVoicePlayer _voice = Fill(Add<LobbyVoicePlayer>(_balloon._objectVoiceButton));
			Tap(_voice.gameObject, _voice, "OnclickVoicePlay");
			// The NPC button (shown while the balloon is) opens the NPC change window.
			Add<UIButton>(_balloon._objectillerButton).onClick.Add(new EventDelegate(_balloon, "OnClickNpcChangeButton"));
			// Its campaign button quick-starts the last stage.
			Add<UIButton>(_balloon._campaignButton).onClick.Add(new EventDelegate(_balloon, "OnClickTargetCampaignButton"));
			Add<FadeEffectRecursive>(_balloon.gameObject);
			Add<ActiveFadeProcess>(_balloon.gameObject);
			_ararm._speechBalloonObject = _balloon.gameObject;
		}

		/// <summary>
		/// The balloon's NPC change window (IllustrationChange, closed by its ModalWindow): its lobby tab (the window's only one,
		/// as the balloon opens it), its info text, and its list (IllustrationSelectGrid, rows of IllustrationCharGridItem) of the
		/// campaign's guide and the player's characters with an NPC, whose info opens the illustration. Its OK button keeps the
		/// pick (the list's OnSelectOK) and shows it in the lobby (the window's OnClickSelect); its close button closes it.
		/// </summary>
		static GameObject NpcChangeWindow(GameObject _ararm)
		{
			GameObject _window = Child(s_modals, "IllustrationChange - Modal", false);
			Add<ModalWindow>(_window)._parent = s_modals.GetComponent<ManagerModals>();
			IllustrationChange _change = Add<IllustrationChange>(_window);
			_change._objectLobbyArarm = _ararm;
			TabButton _tab = AddChild<TabButton>(_window, "LobbyTab", true);
			_tab._uniqueIndex = (int)IllustrationTabType.ITT_MAIN_LOBBY;
			_change._objectButtonList = new[] { _tab.gameObject };
			IllustrationSelectGrid _grid = PanelList<IllustrationSelectGrid>(_window, "Grid", "_objectParent", _window, false);
			_change._objectIllustSelectGrid = _grid.gameObject;
			_grid._objectCharInfo = s_modals.transform.Find("IllustrationWindow").gameObject;
			Labels(Fill(_change)._objectInfo);
			UIButton _ok = Add<UIButton>(Child(_window, "OkButton", true));
			_ok.onClick.Add(new EventDelegate(_grid, "OnSelectOK"));
			_ok.onClick.Add(new EventDelegate(_change, "OnClickSelect"));
			Add<UIButton>(Child(_window, "CloseButton", true)).onClick.Add(new EventDelegate(_change, "OnCloseWindow"));
			return _window;
		}

		/// <summary>
		/// The main quest guide on the helper's "MainQuestWindow": its quest list (MainQuestGuideGridList of QuestGridItem
		/// rows, in its scroll panel), banner, NPC, reward icons and result card, season title, backgrounds and season button;
		/// its shortcut sends SelectTarget to _uiMoveController.
		/// </summary>
		static MainQuestGuideWindow MainQuestGuide(MainQuestHelper _quest, GameObject _uiMoveController)
		{
			GameObject _object = _quest._objectMainQuestWindow;
			MainQuestGuideWindow _guide = Add<MainQuestGuideWindow>(_object);
			_guide._objectUIMoveController = _uiMoveController;
			MainQuestGuideGridList _list = PanelList<MainQuestGuideGridList>(_object, "QuestList", "_objectMainQuestGuideWindow", _object,
				_movement: UIScrollView.Movement.Horizontal);
			_guide._objectGridList = _list.gameObject;
			_guide._objectBanner = Child(_object, "Banner", false);
			Sprites(Fill(Add<QuestBanner>(_guide._objectBanner))._objectBannerSprite);
			_guide._objectNpc = Child(_object, "Npc", false);
			Add<QusetNpcController>(_guide._objectNpc);
			_guide._objectCompleteStemp = Child(_object, "CompleteStemp", false);
			Add<Animation>(_guide._objectCompleteStemp);
			_guide._moveSec = 0.3f;
			_guide._objectSeasonButton = Child(_object, "SeasonButton", true);
			MainQuestSeasonChangeButton _season = Add<MainQuestSeasonChangeButton>(_guide._objectSeasonButton);
			_season._objectQuestWindow = _object;
			Fill(_season);
			Fill(TapButton(_guide._objectSeasonButton, _season, "OnClickChangeSeason"));
			Sprites(_season._objectIcon);
			Labels(_season._objectQuestCount, _season._objectSeasonTitle, _season._objectLimitText);
			Fill(_guide);
			Labels(_guide._objectSeasonTitle);
			Sprites(_guide._objectSeasonBackgroundLeft, _guide._objectSeasonBackgroundRight);
			return _guide;
		}
	}
}
