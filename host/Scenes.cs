// The scenes of the build, by build index (LevelType): each builder creates the objects of that scene
// that the scripts look up or send messages to. Scenes and prefabs are not rebuilt: where a script
// needs a field that the scene would have set, the field gets a plain object of the stand-in (Kit.Fill).
// Each feature builds its own part of a scene in its Scenes.<Feature>.cs.
using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The objects of the scene being built that FindObjectManager finds by name.</summary>
		static readonly List<GameObject> s_findList = new List<GameObject>();

		/// <summary>The lobby's shortcut controller, whose _targetWindowList slots each feature fills with its window.</summary>
		static UIMoveController s_uiMoveController;

		/// <summary>The lobby's parent of modal windows ("Modals"), the PVP menu and the challenge-mode menu.</summary>
		static GameObject s_modals;
		static GameObject s_pvpMenu;
		static GameObject s_challengeMenu;

		/// <summary>The lobby's FestivalManager (its root still inactive while the hooks run), for the hooks that set its windows.</summary>
		static FestivalManager s_festivalManager;

		static partial void BuildLobbyCampaign();
		static partial void BuildLobbyTutorial();
		static partial void BuildLobbyPvp();
		static partial void BuildLobbyChallenge();
		static partial void BuildLobbyGuild();
		static partial void BuildLobbyCharacters();
		static partial void BuildLobbyShop();
		static partial void BuildLobbyCommunity();
		static partial void BuildLobbySpecial();
		/// <summary>
		/// The lobby's main info parts (its speech balloon, the quest button and guide, the looting target) and the parts built
		/// beside them (the saving mode, the tutorial replays, the card's and growth's parts, the notices), given the main info and quest helper.
		/// </summary>
		static partial void BuildLobbyMainInfo(MainInfo _info, MainQuestHelper _quest);
		static partial void RegisterBattle();
		/// <summary>Called by the battle scene's builder with its "_GameManager" root, for each mode's own battle objects.</summary>
		static partial void BuildBattlePvp(GameObject _gameManager);
		static partial void BuildBattleChallenge(GameObject _gameManager);
		static partial void BuildBattleGuild(GameObject _gameManager);
		static partial void BuildBattleSpecial(GameObject _gameManager);
		static partial void BuildBattleWidgets(GameObject _gameManager);
		static partial void BuildLobbyWidgets();
		static partial void RegisterProlog();

		public static void Register()
		{
			RegisterBattle();
			RegisterProlog();
			EngineHost.RegisterScene((int)LevelType.LT_SPLASH, "Splash", BuildSplash);
			EngineHost.RegisterScene((int)LevelType.LT_REGAME, "ReGame", BuildReGame);
			EngineHost.RegisterScene((int)LevelType.LT_LOGIN, "Login", BuildLogin);
			EngineHost.RegisterScene((int)LevelType.LT_PATCH, "Patch", BuildPatch);
			EngineHost.RegisterScene((int)LevelType.LT_LOGO, "Logo", BuildLogo);
			EngineHost.RegisterScene((int)LevelType.LT_LOBBY, "Lobby", BuildLobby);
			EngineHost.RegisterScene((int)LevelType.LT_LOADING, "Loading", BuildLoading);
		}

		static void BuildSplash()
		{
			SplashInterface _splash = Add<SplashInterface>(Root("SplashInterface"));
			_splash._objectSplash = new GameObject[0];
			Activate(_splash);
		}

		static void BuildReGame()
		{
			Activate(Add<ReGameInit>(Root("ReGameInit")));
		}

		static void BuildLogin()
		{
			Activate(Add<AppMonitor>(Root("AppMonitor")));
			AddFindObjectManager();

			GameObject _root = Root("LoginInterface");
			LoginInterface _login = Add<LoginInterface>(_root);
			// The guest sign-in's warning, whose OK (or close) signs in as a guest.
			_login._objectGuestWarningWindow = Fill(Add<GuestWarningWindow>(Child(_root, "GuestWarningWindow", false))).gameObject;
			_login._objectAppVersionWarningWindow = Child(_root, "AppVersionWarningWindow", false);
			_login._objectRequestPermissionWindow = Child(_root, "RequestPermissionWindow", false);
			_login._objectAppPermissionNotiWindow = Child(_root, "AppPermissionNotiWindow", false);
			_login._objectFaceBookLoginButton = LoginButton(_root, "FaceBookLoginButton", PlatformLoginType.PLT_FACEBOOK, _login._objectGuestWarningWindow);
			_login._objectGoogleLoginButton = LoginButton(_root, "GoogleLoginButton", PlatformLoginType.PLT_GOOGLE, _login._objectGuestWarningWindow);
			_login._objectGameCenterLoginButton = LoginButton(_root, "GameCenterLoginButton", PlatformLoginType.PLT_GAME_CENTER, _login._objectGuestWarningWindow);
			_login._objectGuestLoginButton = LoginButton(_root, "GuestLoginButton", PlatformLoginType.PLT_GUEST, _login._objectGuestWarningWindow);
			Activate(_login);
		}

		static GameObject LoginButton(GameObject _parent, string _name, PlatformLoginType _type, GameObject _guestWarningWindow)
		{
			GameObject _button = Child(_parent, _name, false);
			PlatformLoginButton _script = Add<PlatformLoginButton>(_button);
			_script._data = new PlatformLoginData { _type = _type, _object = _button };
			_script._objectGuestWarningWindow = _guestWarningWindow;
			return _button;
		}

		static void BuildPatch()
		{
			Activate(Add<NetworkModule>(Root("NetworkModule")));

			GameObject _screenRoot = Root("AppPatchScenes");
			AppPatchScenes _screen = Add<AppPatchScenes>(_screenRoot);
			_screen._panal = new[] { Child(_screenRoot, "Panel0", true), Child(_screenRoot, "Panel1", false) };
			_screen._objectLoadingCircle = Child(_screenRoot, "LoadingCircle", false);
			_screen._transformGauge = Child(_screenRoot, "Gauge", false).transform;
			_screen._gauge = Add<UISprite>(_screen._transformGauge.gameObject);
			_screen._connectLabel = Add<UILabel>(Child(_screenRoot, "ConnectLabel", true));
			_screen._storyText = Add<UILabel>(Child(_screenRoot, "StoryText", true));
			_screen._downLoadState = Add<UILabel>(Child(_screenRoot, "DownLoadState", true));
			// One blank tip: the tips are art, and the screen's tip carousel needs at least one.
			_screen._appPatchPrefabs = new[] { EngineHost.CreatePrefab("Prefabs/AppPatch/Tip", "Tip") };
			_screen._offObject = new GameObject[0];
			_screen._prefabsParent = Child(_screenRoot, "Prefabs", true).transform;

			GameObject _managerRoot = Root("AppPatchManager");
			AppPatchManager _manager = Add<AppPatchManager>(_managerRoot);
			_manager._objectApppatchScenes = _screenRoot;
			_manager._objectMsgBox = Child(_managerRoot, "MsgBox", false);
			_manager._objectDataWarning = Child(_managerRoot, "DataWarning", false);
			AppPatchWarningBox _warning = Add<AppPatchWarningBox>(_manager._objectDataWarning);
			_warning._objectAppPatchManager = _managerRoot;
			_warning._labelContentLength = Add<UILabel>(Child(_manager._objectDataWarning, "ContentLength", true));

			Activate(_screen);
			Activate(_manager);
		}

		static void BuildLogo()
		{
			AddFindObjectManager();
			Activate(Add<ChannelManager>(Root("ChannelManager")));
			Activate(Add<UDPModule>(Root("UDPModule")));
			Activate(Add<NotificationManager>(Root("NotificationManager")));
			// Managers that live across scenes (each keeps itself with DontDestroyOnLoad).
			Activate(Add<SoundManager>(Root("SoundManager")));
			Activate(Add<CharacterLoadingManager>(Root("CharacterLoadingManager")));
			Activate(Add<IssueUpdateProc>(Root("IssueUpdateProc")));
			WebViewManager _webView = Add<WebViewManager>(Root("WebViewManager"));
			// A margin a web view type (CreateWebObject indexes them by WebViewType).
			_webView._webViewMarginArray = new[] { new WebViewMargin(), new WebViewMargin(), new WebViewMargin() };
			Activate(Fill(_webView));
			Activate(Add<BackButtonChecker>(Root("BackButtonChecker")));
			Activate(Add<SavingModeControll>(Root("SavingModeControll")));

			PrefabsManager _prefabs = Add<PrefabsManager>(Root("PrefabsManager"));
			_prefabs._prefabsLoadNameList = new string[0];
			_prefabs._prefabsLoadCountList = new int[0];
			Activate(_prefabs);

			AddBlackScene();

			GameObject _logoRoot = Root("LogoInterface");
			LogoInterface _logo = Add<LogoInterface>(_logoRoot);
			_logo._objectMsgBox = Child(_logoRoot, "MsgBox", false);
			Activate(_logo);
		}

		static void BuildLoading()
		{
			GameObject _root = Root("EnterLoading");
			EnterLoading _loading = Add<EnterLoading>(_root);
			_loading._panelUI = Add<UIPanel>(Child(_root, "Panel", true));
			_loading._objectDefaultLoading = Child(_root, "DefaultLoading", false);
			_loading._objectFirstEntryLoading = Child(_root, "FirstEntryLoading", false);
			_loading._objectBattleViewLoading = Child(_root, "BattleViewLoading", false);
			_loading._objectPrologViewLoading = Child(_root, "PrologViewLoading", false);
			_loading._objectWidget = Child(_root, "Widget", false);
			_loading._labelNextStage = Add<UILabel>(Child(_loading._objectWidget, "NextStage", true));
			_loading._labelGagueRate = Add<UILabel>(Child(_loading._objectWidget, "GagueRate", true));
			_loading._spriteGauge = Add<UISprite>(Child(_loading._objectWidget, "Gauge", true));
			_loading._spriteMarkeGauge = Add<UISprite>(Child(_loading._objectWidget, "MarkeGauge", true));
			LoadingValues(_loading);
			Activate(_loading);
		}

		static void BuildLobby()
		{
			FindObjectManager _findManager = Add<FindObjectManager>(Root("FindObjectManager"));
			s_findList.Clear();
			AddBlackScene();
			Activate(Add<NpcPrefabsManager>(Root("NPCUtil")));
			Activate(Add<InventoryMaxCheckManager>(Root("InventoryMaxCheckManager")));

			GameObject _uiRoot = Root("UI Root");
			s_modals = Found(Child(_uiRoot, "Modals", true));
			Found(MessageBoxObject<MessageBox>(_uiRoot, "MessageBox"));
			Found(MessageBoxObject<ShopMoveMessageBox>(_uiRoot, "ShopMoveMessageBox"));
			Found(MessageBoxObject<CurrencyUseMessageBox>(_uiRoot, "CurrencyUseMessageBox"));
			Found(Child(_uiRoot, "LoadingCircle", false));
			// The reward notice that the replies of several jobs show (FindObjectManager.SetRewardPopup); it plays its Animation,
			// and its text and icon take the reward's (SetText, ChangeSpriteByPath).
			GameObject _rewardNotice = Found(Child(_uiRoot, "GetRewardNoticePopup", false));
			Add<Animation>(_rewardNotice);
			GetRewardNoticePopup _notice = Fill(Add<GetRewardNoticePopup>(_rewardNotice));
			Labels(_notice._objectRewardText);
			Sprites(_notice._objectRewardIcon);
			// The hero card that the lobby's hero info taps open (FindObjectManager finds it by name): the battle pause's card,
			// closed by its ModalWindow.
			GameObject _charCard = Found(Child(s_modals, "CharCardSimpleWindow", false));
			PauseCharCard(_charCard);
			Fill(Add<ModalWindow>(_charCard));

			GameObject _infoRoot = Root("MainInfo");
			MainInfo _info = Add<MainInfo>(_infoRoot);
			_info._objectLobbyArarm = Child(_infoRoot, "LobbyArarm", false);
			_info._objectMissionButtonCount = Child(_infoRoot, "MissionButtonCount", false);
			LobbyValues(_info, _uiRoot);
			// Its other parts (the back button, the title that takes its text, ...), which a window's background type sets.
			Labels(Fill(_info)._objectWindowTitle);

			GameObject _questRoot = Root("MainQuestHelper");
			MainQuestHelper _quest = Add<MainQuestHelper>(_questRoot);
			_quest._objectMainQuestWindow = Child(_questRoot, "MainQuestWindow", false);
			_quest._objectActiveCheckList = new GameObject[0];
			_quest._objectDisableCheckList = new GameObject[0];
			_quest._objectQuestButton = Child(_questRoot, "QuestButton", false);

			GameObject _festivalRoot = Root("_FestivalManager");
			s_festivalManager = Add<FestivalManager>(_festivalRoot);

			LobbyCreator _creator = Add<LobbyCreator>(Root("LobbyCreator"));
			_creator._objectMainInfo = _infoRoot;
			_creator._objectUiMoveController = Child(_creator.gameObject, "UiMoveController", true);
			s_uiMoveController = Fill(Add<UIMoveController>(_creator._objectUiMoveController));
			s_uiMoveController._targetWindowList = new GameObject[(int)UIMoveTargetWindowsType.MAX];
			// The window the lobby reopens on the way back from a mode's battle (by window type - 1); each feature fills its entries.
			_creator._objectMainWindowList = new GameObject[(int)LobbyWindowType.LWT_CAMPAIGN_SEASON2];

			// The PVP and challenge-mode menus, opened from their lobby buttons; each feature adds its links.
			s_pvpMenu = Child(_uiRoot, "PVPMenu", false);
			LobbyTabLink(_uiRoot, "PVPButton", s_pvpMenu);
			s_challengeMenu = Child(_uiRoot, "ChallengeMenu", false);
			LobbyTabLink(_uiRoot, "ChallengeButton", s_challengeMenu);

			BuildLobbyCampaign();
			BuildLobbyTutorial();
			BuildLobbyPvp();
			BuildLobbyChallenge();
			BuildLobbyGuild();
			BuildLobbyCharacters();
			BuildLobbyShop();
			BuildLobbyCommunity();
			BuildLobbySpecial();
			BuildLobbyDeck();
			BuildLobbyWidgets();
			BuildLobbyGuide();
			BuildLobbyMainInfo(_info, _quest);
			BuildLobbyStory();

			_findManager._objectFindList = s_findList.ToArray();
			Activate(_findManager);
			_uiRoot.SetActive(true);
			Activate(_quest);
			Activate(Fill(_festivalRoot.GetComponent<FestivalManager>()));
			Activate(_info);
			Activate(_creator);
		}

		/// <summary>Puts the object in the scene's FindObjectManager list (found by its name).</summary>
		static GameObject Found(GameObject _object)
		{
			s_findList.Add(_object);
			return _object;
		}

		/// <summary>Sets the window that LobbyCreator reopens after a battle of the mode that sets _type as LobbyDefaultWindow.</summary>
		static void MainWindow(LobbyWindowType _type, GameObject _window)
		{
			s_uiMoveController.transform.parent.GetComponent<LobbyCreator>()._objectMainWindowList[(int)_type - 1] = _window;
		}

		/// <summary>Fills a lobby shortcut slot of UIMoveController (indexed by the target type) with its window.</summary>
		static GameObject Slot(UIMoveTargetWindowsType _type, GameObject _window)
		{
			s_uiMoveController._targetWindowList[(int)_type] = _window;
			return _window;
		}

		/// <summary>
		/// The generic tab window on _window (its own, where it already carries one ahead of the scripts that
		/// select a tab): a TabButton a panel, _uniqueIndex = its place.
		/// </summary>
		internal static TabWindow AddTabWindow(GameObject _window, params GameObject[] _contains)
		{
			TabWindow _tabs = _window.GetComponent<TabWindow>() ?? Add<TabWindow>(_window);
			_tabs._objectContainList = _contains;
			_tabs._objectButtonList = new GameObject[_contains.Length];
			for (int i = 0; i < _contains.Length; i++)
			{
				TabButton _button = AddChild<TabButton>(_window, "TabButton" + i, true);
				_button._uniqueIndex = i;
				_tabs._objectButtonList[i] = _button.gameObject;
			}
			return _tabs;
		}

		/// <summary>A lobby button (LobbyButtonTabLink) that opens _window.</summary>
		static LobbyButtonTabLink LobbyTabLink(GameObject _parent, string _name, GameObject _window)
		{
			LobbyButtonTabLink _link = AddChild<LobbyButtonTabLink>(_parent, _name, true);
			_link._objectTabWindow = _window;
			return _link;
		}

		/// <summary>
		/// An inactive pop-up with its script and the fade receivers (ActiveProcess, SetColor) it sends to itself; its OK
		/// and X buttons take their texts (SetText), its icons their images.
		/// </summary>
		static GameObject MessageBoxObject<T>(GameObject _parent, string _name) where T : Component
		{
			GameObject _box = Child(_parent, _name, false);
			T _script = Fill(Add<T>(_box));
			if (_script is MessageBox _message)
			{
				Labels(_message._buttonOK, _message._buttonX);
				Sprites(_message._objectIcon);
			}
			else if (_script is CurrencyUseMessageBox _currency)
			{
				Labels(_currency._buttonOK, _currency._buttonX);
				Sprites(_currency._objectIcon, _currency._objectElementIcon);
			}
			else if (_script is ShopMoveMessageBox _shopMove)
			{
				Sprites(_shopMove._objectIcon);
			}
			Add<ActiveFadeProcess>(_box);
			Add<FadeEffectRecursive>(_box);
			return _box;
		}

		/// <summary>The scene's fade (BlackScene.instance), as every scene whose scripts fade holds one.</summary>
		static BlackScene AddBlackScene()
		{
			GameObject _blackRoot = Root("BlackScene");
			BlackScene _black = Add<BlackScene>(_blackRoot);
			_black._objectPanel = Child(_blackRoot, "Panel", false);
			_black._widgetBlack = Add<UIWidget>(_black._objectPanel);
			Activate(_black);
			return _black;
		}

		static void AddFindObjectManager()
		{
			FindObjectManager _manager = Add<FindObjectManager>(Root("FindObjectManager"));
			_manager._objectFindList = new GameObject[0];
			Activate(_manager);
		}
	}
}
