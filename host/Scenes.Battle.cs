// The battle scene (LevelType.LT_BATTLE_VIEW, build index 7): the "_GameManager" root with the battle's
// managers (ready, turns, result, camera, touch), the two team grids, the widgets, the ready window with
// its parts, the result window, the pause window, the player's level-up window, the damage text and the fade.
// Each mode adds its own battle objects through the BuildBattle* hooks.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterBattle()
		{
			EngineHost.RegisterScene((int)LevelType.LT_BATTLE_VIEW, "BattleView", BuildBattle);
		}

		static void BuildBattle()
		{
			FindObjectManager _findManager = Add<FindObjectManager>(Root("FindObjectManager"));
			s_findList.Clear();
			AddBlackScene();
			Activate(Add<NpcPrefabsManager>(Root("NPCUtil")));

			GameObject _uiRoot = Root("UI Root");
			s_modals = Found(Child(_uiRoot, "Modals", true));
			GameObject _msgBox = Found(MessageBoxObject<MessageBox>(_uiRoot, "MessageBox"));
			// The movement refill and the shop move boxes that the ready window's start checks open, as the lobby has them.
			Found(MessageBoxObject<ShopMoveMessageBox>(_uiRoot, "ShopMoveMessageBox"));
			GameObject _currencyBox = Found(MessageBoxObject<CurrencyUseMessageBox>(_uiRoot, "CurrencyUseMessageBox"));
			Found(Child(_uiRoot, "LoadingCircle", false));
			Camera _mainCamera = Add<Camera>(Child(_uiRoot, "Main Camera", true));

			GameObject _gameManager = Found(Root("_GameManager"));
			GameManager _game = Add<GameManager>(_gameManager);
			GameReadyManager _ready = Add<GameReadyManager>(_gameManager);
			GameTurnManager _turn = Add<GameTurnManager>(_gameManager);
			GameResultManager _result = Add<GameResultManager>(_gameManager);
			GameResultStepManager _resultStep = Add<GameResultStepManager>(_gameManager);
			GameCameraManager _camera = Add<GameCameraManager>(_gameManager);
			GameGridTouchManager _touch = Add<GameGridTouchManager>(_gameManager);
			_touch.enabled = false;
			Add<GameBlindManager>(_gameManager);
			Add<GameBossStageDirect>(_gameManager);
			Add<BattleVoicePlayer>(_gameManager);
			DeckBatchManager _deckBatch = Add<DeckBatchManager>(_gameManager);
			Add<BattleModeEffectManager>(_gameManager);
			Add<GameGridTouchTargetLine>(_gameManager);

			// The team grids.
			BattleGridBatch _gridBlue = BattleGrid(_uiRoot, "GridBlue", TeamType.TEAM_BLUE, _gameManager);
			BattleGridBatch _gridRed = BattleGrid(_uiRoot, "GridRed", TeamType.TEAM_RED, _gameManager);

			// The widgets.
			GameObject _widgets = Child(_uiRoot, "Widgets", true);
			GameWidgetMain _main = Add<GameWidgetMain>(Child(_widgets, "GameWidgetMain", true));
			_main._objectPauseWindow = BuildPauseWindow(_uiRoot, _msgBox);
			GameObject _widgetMain = Fill(_main).gameObject;
			_turn._objectWidgetSkill = Child(_widgets, "GameWidgetSkill", true);
			_turn._objectWidgetUnion = Child(_widgets, "GameWidgetUnion", false);
			BattleValues(_main, _turn);
			// The turn order strip: inactive until the turns start it (the world boss battle has none).
			GameObject _widgetCharGrid = AddChild<GameWidgetCharGrid>(_widgets, "GameWidgetCharGrid", false).gameObject;
			GameObject _widgetRound = AddChild<GameWidgetRound>(_widgets, "GameWidgetRound", true).gameObject;
			GameObject _widgetWave = AddChild<GameWidgetWave>(_widgets, "GameWidgetWave", true).gameObject;
			// The wave banner's text ("Wave 1").
			Labels(_widgetWave.GetComponent<GameWidgetWave>()._objectWaveCount);
			// The running damage total: its label under the total's object, which rises and fades with it.
			BattleHudText _hudText = AddChild<BattleHudText>(_widgets, "GameWidgetBattleHudText", true);
			_hudText._objectTotalDamageLabel.transform.SetParent(_hudText._objectTotalDamage.transform, false);
			Labels(_hudText._objectTotalDamageLabel);
			GameObject _scriptWindow = Found(BuildBattleScriptWindow(_uiRoot));

			// The ready window (deck setup) and its parts.
			GameObject _readyWindowObject = Child(_uiRoot, "BattleReadyExtendWindow", true);
			BattleReadyExtendWindow _readyWindow = Add<BattleReadyExtendWindow>(_readyWindowObject);
			_readyWindow._objectGameManager = _gameManager;
			_readyWindow._objectWidgetMain = _widgetMain;
			_readyWindow._objectMsgBox = _msgBox;
			Add<BattleReadyExtendBattleRepeat>(_readyWindowObject);
			BattleReadyExtendFieldControll _fieldControll = Add<BattleReadyExtendFieldControll>(_readyWindowObject);
			_fieldControll._objectGameManager = _gameManager;
			_fieldControll._objectBlueTeamGrid = _gridBlue.gameObject;
			_fieldControll._objectRedTeamGrid = _gridRed.gameObject;
			BattleReadyExtendModeToolTip _toolTip = Add<BattleReadyExtendModeToolTip>(_readyWindowObject);
			_toolTip._objectWidgetMain = _widgetMain;
			Fill(_toolTip);
			AutoDeckBatchTip _autoDeckTip = Add<AutoDeckBatchTip>(_toolTip._objectAutoDeckBatchTip);
			_autoDeckTip._objectBattleReadyExtendWindow = _readyWindowObject;
			Fill(_autoDeckTip);
			Fill(Add<BattleReadyExtendBlackBack>(_readyWindowObject));
			// The ready window's set effect lists, and the battle's (the widget the turns update), each a list for each team.
			_readyWindow._objectDeckEffectList = TeamSetEffect(_readyWindowObject, "DeckEffectList", _readyWindowObject).gameObject;
			GameObject _teamEffect = TeamSetEffect(_widgets, "GameWidgetTeamSetEffect", _readyWindowObject).gameObject;
			ReadyWindowLists(_readyWindow);
			ReadyWindowParts(_readyWindow, _toolTip, _gameManager);
			Fill(_readyWindow);
			BattleWidgetParts(_main, _touch, _widgets, _gameManager, _readyWindowObject);

			// The result window; its retry starts the stage again through a stage starter of this scene.
			GameObject _resultWindow = Child(_uiRoot, "ResultWindow", false);
			ResultWindow _resultScript = Add<ResultWindow>(_resultWindow);
			_resultScript._objectBuffButton = BuffButton(Child(_resultWindow, "BuffButton", false), BuffButtonCheckerType.BBCT_CAMPAIGN_BATTLE_RESULT, _resultWindow, TotalBuffWindowObject(_uiRoot));
			GameObject _largeTalk = Found(LargeTalkWindowObject(_uiRoot));
			CampaignStageStarter _starter = Add<CampaignStageStarter>(Child(_uiRoot, "CampaignStageStarter", true));
			_starter._objectMsgBox = _msgBox;
			_starter._objectLargeTalkWindow = _largeTalk;
			Fill(_starter);
			_resultScript._objectGameResultStepManager = _gameManager;
			ResultReward _reward = Add<ResultReward>(Child(_resultWindow, "ResultReward", false));
			_reward._objectGameRsultStepManager = _gameManager;
			_reward._objectResultWindow = _resultWindow;
			_reward._objectMessageBox = _msgBox;
			_reward._labelRewardIconList = new UILabel[4];
			for (int i = 0; i < _reward._labelRewardIconList.Length; i++)
			{
				_reward._labelRewardIconList[i] = Add<UILabel>(Child(_reward.gameObject, "RewardLabel" + i, false));
			}
			// The player's exp icon among the reward icons, and the bottom row of the characters' exp.
			_reward._objectUserExpertIcon = AddChild<ResultUserExpertIcon>(_reward.gameObject, "ResultUserExpertIcon", false).gameObject;
			ResultBottomObejct _bottom = AddChild<ResultBottomObejct>(_reward.gameObject, "ResultBottomObejct", false);
			_bottom._objectCharIconList.SetActive(true);
			_reward._objectBottomResult = _bottom.gameObject;
			_reward._objectTitle = BuildResultTitle(_reward.gameObject);
			// The window that opens a won random box and hands its contents back (CloseRandomBoxAndCreateViewer), as the mail's.
			_reward._objectRandomBoxUseWindow = RandomBoxUseWindowObject(_resultWindow);
			Fill(_reward);
			// The player's exp ("EXP 10"); the no-reward line, the guild's exp and battle point icons and the watched match's
			// winner line, each hidden until the result shows it.
			Labels(_reward._objectUserExpertIcon.GetComponent<ResultUserExpertIcon>()._objectCount);
			GameObject[] _resultTexts = { _reward._objectEmptyMent, _reward._objectGuildExpIcon, _reward._objectGuildBattlePointIcon, _reward._objectArenaObserverText };
			Labels(_resultTexts);
			System.Array.ForEach(_resultTexts, _text => _text.SetActive(false));
			ResultValues(_reward, _uiRoot);
			_resultScript._objectReward = _reward.gameObject;
			_resultStep._objectResultResward = _reward.gameObject;
			_resultScript._objectCampaignStageStarter = _starter.gameObject;
			_resultScript._objectLargeTalkWindow = _largeTalk;
			_resultScript._objectMsgBox = _msgBox;
			// The duels' buttons: their start button takes its state (SetButton), as the duel windows' does.
			_resultScript._objectDuelModeButtonList = Child(_resultWindow, "DuelModeButtonList", false);
			_resultScript._objectDuelBattleStart = StartButton(_resultScript._objectDuelModeButtonList);
			BuildResultParts(_resultScript, _uiRoot, _msgBox, _currencyBox, _starter.gameObject, _largeTalk);
			Fill(_resultScript);
			// Its tutorial button (the win's or the loss's group), whose tap opens the tutorial window and its lessons, as the lobby's.
			Fill(Add<TutorialPopButton>(_resultScript._objectTutorialButton));
			TutorialWindow();
			BuildTutorialReplay();
			BuildBattleRepeat(_uiRoot, _readyWindow, _resultStep, _resultWindow);
			BuildLevelUpWindow(_uiRoot);

			_game._objectGridBlue = _gridBlue.gameObject;
			_game._objectGridRed = _gridRed.gameObject;
			_game._objectWidgetMain = _widgetMain;
			_game._objectWidgetCharGrid = _widgetCharGrid;
			_game._objectWidgetRound = _widgetRound;
			_game._objectWidgetWave = _widgetWave;
			_game._objectTeamEffect = _teamEffect;
			_ready._objectBattleReadyExtendWindow = _readyWindowObject;
			_ready._objectBlueGrid = _gridBlue.gameObject;
			_ready._objectRedGrid = _gridRed.gameObject;
			_ready._objectBattleScriptWindow = _scriptWindow;
			_turn._mainCamera = _mainCamera;
			_turn._objectBattleGridBlue = _gridBlue.gameObject;
			_turn._objectBattleGridRed = _gridRed.gameObject;
			_turn._objectTeamEffect = _teamEffect;
			_result._objectWidgetMain = _widgetMain;
			_result._objectWidgetCharGrid = _widgetCharGrid;
			_resultStep._objectResultWindow = _resultWindow;
			_resultStep._objectBattleScriptWindow = _scriptWindow;
			_resultStep._objectInActiveArray = new GameObject[0];
			_camera._mainCamera = _mainCamera;
			_camera._objectMsgBox = _msgBox;
			_camera._objectBlackResources = AddChild<GameObjectScaleByOrthographic>(_uiRoot, "BlackResources", true).gameObject;
			_touch._mainCamera = _mainCamera;
			_touch._objectBattleReadyExtendWindow = _readyWindowObject;
			_deckBatch._objectGridBlue = _gridBlue.gameObject;
			// Each team's set effect pop-up (SetEffectBasic) as its placed characters form a set; the deck batch shows the blue one.
			_ready._objectGameWidgetSetBlue = _deckBatch._objectGameWidgetSetBlue = SetEffectWidget(Child(_widgets, "GameWidgetSetBlue", false));
			_ready._objectGameWidgetSetRed = SetEffectWidget(Child(_widgets, "GameWidgetSetRed", false));
			_gameManager.GetComponent<GameBossStageDirect>()._mainCamera = _mainCamera;
			foreach (MonoBehaviour _script in _gameManager.GetComponents<MonoBehaviour>())
			{
				Fill(_script);
			}

			BuildBattlePvp(_gameManager);
			BuildBattleChallenge(_gameManager);
			BuildBattleGuild(_gameManager);
			BuildBattleSpecial(_gameManager);
			ValueTooltips();
			BuildBattleWidgets(_gameManager);

			// The quest helper that the result step asks once a result is shown (MainQuestHelper.instance; it knows level 7).
			MainQuestHelper _questHelper = Add<MainQuestHelper>(Root("MainQuestHelper"));
			// Its main quest guide, which the result opens on a quest cleared in the battle (and is told its close).
			_questHelper._objectMainQuestWindow = Child(_uiRoot, "MainQuestWindow", false);
			Object.Destroy(_resultScript._objectMainQuestWindow);
			_resultScript._objectMainQuestWindow = MainQuestGuide(_questHelper, Child(_uiRoot, "UIMoveController", false)).gameObject;
			// Its quest button (a campaign battle's current quest), which opens the guide, as the lobby's.
			MainQuestMenuButton _questButton = Add<MainQuestMenuButton>(Child(_questHelper.gameObject, "QuestButton", false));
			_questButton._objectMainQuestWindow = _questHelper._objectMainQuestWindow;
			Sprites(Fill(_questButton)._objectNpcIcon);
			_questHelper._objectQuestButton = _questButton.gameObject;
			Activate(Fill(_questHelper));
			_findManager._objectFindList = s_findList.ToArray();
			Activate(_findManager);
			_uiRoot.SetActive(true);
			_gameManager.SetActive(true);
		}

		/// <summary>
		/// The result window's title (ResultReward's _objectTitle, which its SetResultTitle shows): ResultTitle with the win and
		/// the loss titles (each a label taking SetText, with its sort taking Sort), the three stars each in its parent, the
		/// result art taking ChangeSpriteByPath and the battle end text.
		/// </summary>
		static GameObject BuildResultTitle(GameObject _reward)
		{
			ResultTitle _title = Add<ResultTitle>(Child(_reward, "ResultTitle", false));
			_title._objectStar = new GameObject[3];
			_title._objectStarParents = new GameObject[3];
			for (int i = 0; i < _title._objectStar.Length; i++)
			{
				_title._objectStarParents[i] = Child(_title.gameObject, "StarParent" + i, true);
				_title._objectStar[i] = Child(_title._objectStarParents[i], "Star", false);
			}
			Fill(_title);
			Labels(_title._objectWin, _title._objectLose);
			Fill(Add<ChildLabelSort>(_title._objectWin));
			Fill(Add<ChildLabelSort>(_title._objectLose));
			Sprites(_title._objectNPCSprite);
			return _title.gameObject;
		}

		/// <summary>
		/// The pause window that the pause button and the back key open (BackButtonChecker finds it as "GameWidgetPause"),
		/// inactive: GamePause (its yes/no box the scene's message box) with the ModalWindow whose OnClose (the unpause
		/// button, the back key, its auto close) closes it, and GamePauseBattlePlayInfo with each team's GamePauseDeckInfo.
		/// </summary>
		static GameObject BuildPauseWindow(GameObject _uiRoot, GameObject _msgBox)
		{
			GameObject _window = Found(Child(_uiRoot, "GameWidgetPause", false));
			GamePause _pause = Add<GamePause>(_window);
			_pause._objectMsgBox = _msgBox;
			Fill(_pause);
			_pause._objectHomeButton.SetActive(true);
			_pause._objectReturnButton.SetActive(true);
			Add<ModalWindow>(_window);
			GamePauseBattlePlayInfo _info = Add<GamePauseBattlePlayInfo>(_window);
			_info._objectblueTeamDeckInfo = PauseDeckInfo(_window, "BlueTeamDeckInfo", TeamType.TEAM_BLUE);
			_info._objectRedTeamDeckInfo = PauseDeckInfo(_window, "RedTeamDeckInfo", TeamType.TEAM_RED);
			return _window;
		}

		/// <summary>A team's deck on the pause window, its name label taking its text by SetText.</summary>
		static GameObject PauseDeckInfo(GameObject _window, string _name, TeamType _team)
		{
			GamePauseDeckInfo _deck = Add<GamePauseDeckInfo>(Child(_window, _name, true));
			_deck._battleTeamType = _team;
			_deck._objectWidgetPause = _window;
			Fill(_deck);
			Labels(_deck._objectNameLabel);
			PauseCharCard(_deck._objectCharSimpleWindow);
			return _deck.gameObject;
		}

		/// <summary>
		/// The card a tapped slot shows: CharCardSimpleWindow with its viewer (CharacterViewer, whose view is the CharDisplay
		/// that names the character: Kit.ViewerDisplay), its abilities and its skill.
		/// </summary>
		static void PauseCharCard(GameObject _window)
		{
			CharCardSimpleWindow _card = Fill(Add<CharCardSimpleWindow>(_window));
			ViewerDisplay(Fill(Add<CharacterViewer>(_card._objectCharacterViewer)));
			Fill(Add<CharSimpleAbilltyInfo>(_card._objectAbilltyInfo));
			CharSimpleSkillInfo _skill = Fill(Add<CharSimpleSkillInfo>(_card._objectSkillInfo));
			Fill(Add<ChildLabelSort>(_skill._objectSort));
		}

		/// <summary>
		/// The player's level-up window, active (LevelUpWindow.Instance finds it by name): its main panel, shown when the
		/// result raises the level, with the moving list of its rows (max cost, movement, bonus movement), and its background.
		/// </summary>
		static void BuildLevelUpWindow(GameObject _uiRoot)
		{
			LevelUpWindow _window = Add<LevelUpWindow>(Child(_uiRoot, "LevelUpWindow", true));
			_window._objectLevelMain = Child(_window.gameObject, "LevelMain", false);
			_window._objectMove = Child(_window._objectLevelMain, "Move", true);
			_window._objectList = new GameObject[3];
			for (int i = 0; i < _window._objectList.Length; i++)
			{
				// Each row sorts its own labels (Sort, sent once its texts are set).
				LevleUpObjectItem _row = Add<LevleUpObjectItem>(Child(_window._objectMove, "Item" + i, false));
				_row._objectSort = Fill(Add<ChildLabelSort>(_row.gameObject)).gameObject;
				_window._objectList[i] = Fill(_row).gameObject;
			}
			Fill(_window);
		}

		/// <summary>
		/// Repeat battles: the setting window the ready window's repeat button opens, the alarm that counts down
		/// on the result screen to the next run, the window that tells why a repeat stopped, the screen lock.
		/// </summary>
		static void BuildBattleRepeat(GameObject _uiRoot, BattleReadyExtendWindow _readyWindow, GameResultStepManager _resultStep, GameObject _resultWindow)
		{
			GameObject _root = Child(_uiRoot, "BattleRepeat", true);
			ScreenLockManager _screenLock = Add<ScreenLockManager>(Child(_root, "ScreenLock", true));
			// Its animation's two clips (blank, as long as the fades), named as ScreenLockAnimType: the lock's and the unlock's.
			_screenLock._animName = new[] { "LockScreen", "UnLockScreen" };
			Fill(_screenLock);
			foreach (string _clipName in _screenLock._animName)
			{
				_screenLock._anim.AddClip(new AnimationClip { name = _clipName, length = 0.3f }, _clipName);
			}
			// The lock screen and the lock button fade in and out (and switch off) by the messages the lock sends them.
			foreach (GameObject _faded in new[] { _screenLock._objectLockScreen, _screenLock._objectLockButton })
			{
				Add<ActiveFadeProcess>(_faded);
				Add<FadeEffectRecursive>(_faded);
			}
			GameObject _settingWindow = Child(_root, "BattleRepeatSettingWindow", false);
			GameObject _alarm = Child(_root, "BattleRepeatAlarm", false);
			GameObject _repeatWindow = Found(Child(_root, "BattleRepeatWindow", false));

			BattleRepeatSettingWindow _setting = Add<BattleRepeatSettingWindow>(_settingWindow);
			_setting._objectBattleReadyExtendWindow = _readyWindow.gameObject;
			_setting._objectBattleRepeatWindow = _repeatWindow;
			_setting._objectScreenLockObject = _screenLock.gameObject;
			_setting._objectRepeatAlarm = _alarm;
			_setting._objectBattleCharMaxLevelStopType = Children(_settingWindow, "MaxLevelStopType", 2);
			Fill(_setting);
			Labels(_setting._objectRepeatCountTitle);
			RepeatOptionButtons(_setting);
			BattleRepeatAlarm _repeatAlarm = Add<BattleRepeatAlarm>(_alarm);
			_repeatAlarm._objectResultWindow = _resultWindow;
			_repeatAlarm._objectBattleRepeatSettingWindow = _settingWindow;
			Fill(_repeatAlarm);
			BattleRepeatWindow _window = Add<BattleRepeatWindow>(_repeatWindow);
			_window._objectRepeatSettingWindow = _settingWindow;
			_window._objectScreenLockObject = _screenLock.gameObject;
			_window._objectRepeatAlarm = _alarm;
			Fill(_window);

			BattleReadyExtendBattleRepeat _readyRepeat = _readyWindow.GetComponent<BattleReadyExtendBattleRepeat>();
			_readyRepeat._objectRepeatSettingWindow = _settingWindow;
			_readyRepeat._objectScreenLockObject = _screenLock.gameObject;
			_readyWindow._objectBattleRepeatAlarm = _alarm;
			_resultStep._objectBattleRepeatAlarm = _alarm;
		}

		/// <summary>
		/// The ready window's lists, each in its panel that slides in and out: the character list (the owned characters
		/// to place, BattleReadyExtendCharIcon rows) beside its change window, and the saved-deck list (BatchIcon rows)
		/// beside its window.
		/// </summary>
		static void ReadyWindowLists(BattleReadyExtendWindow _ready)
		{
			GameObject _object = _ready.gameObject;
			_ready._objectCharChangeWindow = Child(_object, "CharChangeWindow", false);
			Add<ObjectMoveShowAndHide>(_ready._objectCharChangeWindow);
			BattleReadyExtendCharInven _charInven = ReadyList<BattleReadyExtendCharInven>(_object, "CharChangeInvenPanel");
			_charInven._ownerWindow = _object;
			_ready._objectCharChangeInvenPanel = _charInven._objectPanel;
			_ready._objectCharChangeInvenGrid = _charInven.gameObject;
			// The change window's deck-out button: its press sets the state that takes a pressed hero out, a second press cancels it.
			BattleReadyExtendDeckOutButton _deckOut = Add<BattleReadyExtendDeckOutButton>(Child(_ready._objectCharChangeWindow, "CharChangeDeckOutButton", true));
			_deckOut._objectBattleReadyExtendWindow = _object;
			_deckOut._selectFunction = "OnCharChangeByDeckOut";
			_deckOut._unSelectFunction = "OnCharChangeByDeckOutCancel";
			_deckOut._objectSelected = Child(_deckOut.gameObject, "Selected", false);
			_ready._objectCharChangeDeckOutButton = _deckOut.gameObject;
			_ready._objectCustomBatchWindow = Child(_object, "CustomBatchWindow", false);
			Add<ObjectMoveShowAndHide>(_ready._objectCustomBatchWindow);
			BattleReadyExtendCustomBatchList _batchList = ReadyList<BattleReadyExtendCustomBatchList>(_object, "CustomBatchListPanel");
			_batchList._ownerWindow = _object;
			_ready._objectCustomBatchListPanel = _batchList._objectPanel;
		}

		/// <summary>An inactive sliding panel (UIPanel) holding a list (T on its UIWrapContent), whose rows are its only children.</summary>
		static T ReadyList<T>(GameObject _parent, string _panelName) where T : Component
		{
			GameObject _panel = Child(_parent, _panelName, false);
			Add<UIPanel>(_panel);
			// The ready lists run sideways: their indexes count up from 0 (minIndex 0), as a horizontal list's do.
			Add<UIScrollView>(_panel).movement = UIScrollView.Movement.Horizontal;
			Add<ObjectMoveShowAndHide>(_panel);
			GameObject _grid = Child(_panel, "Grid", true);
			Add<UIWrapContent>(_grid);
			T _list = Add<T>(_grid);
			typeof(T).GetField("_objectPanel").SetValue(_list, _panel);
			return Fill(_list);
		}

		/// <summary>A team's grid: BattleGridBatch with its additive part.</summary>
		static BattleGridBatch BattleGrid(GameObject _parent, string _name, TeamType _team, GameObject _gameManager)
		{
			GameObject _object = Child(_parent, _name, true);
			BattleGridBatch _grid = Add<BattleGridBatch>(_object);
			_grid._teamType = _team;
			_grid._objectGameManager = _gameManager;
			Fill(_grid);
			Fill(Add<BattleGridBatchAdditive>(_object));
			return _grid;
		}

		/// <summary>
		/// The battle's script window (a lost escort's script, a story stage's), inactive: BattleScriptWindow with its speech
		/// box, the two characters' and the box's sprites taking ChangeSpriteByPath, the line's label, the skip, the two name
		/// plates taking SetText and the background; its fade-out sends CloseObject to its ModalWindow, which closes it. The
		/// back key's OnClose goes to the script's own (the next line), so the modal does not close on it.
		/// </summary>
		static GameObject BuildBattleScriptWindow(GameObject _uiRoot)
		{
			GameObject _window = Child(_uiRoot, "BattleScriptWindow - Modal", false);
			BattleScriptWindow _script = Add<BattleScriptWindow>(_window);
			GameObject[] _sprites = { Child(_window, "LeftChar", true), Child(_window, "RightChar", true), Child(_window, "Popup", true) };
			Sprites(_sprites);
			_script._spriteLeftChar = _sprites[0].GetComponent<UISprite>();
			_script._spriteRightChar = _sprites[1].GetComponent<UISprite>();
			_script._spritePopup = _sprites[2].GetComponent<UISprite>();
			Fill(_script);
			Labels(_script._leftNameObject, _script._rightNameObject);
			Sprites(_script._objectBackground);
			_script._objectBackground.SetActive(false);
			Add<ModalWindow>(_window)._disableOnCloseFun = true;
			return _window;
		}
	}
}
