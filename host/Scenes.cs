// The scenes of the build, by build index (LevelType): each builder creates the objects of that scene
// that the scripts look up or send messages to. Scenes and prefabs are not rebuilt: where a script
// needs a field that the scene would have set, the field gets a plain object of the stand-in.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>A prefab that MainInfo instantiates; here a blank placeholder (no art, no script).</summary>
		const string CurrencyButtonPrefab = "Prefabs/GlobalGUI/Button - Currency";

		public static void Register()
		{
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
			_login._objectGuestWarningWindow = Child(_root, "GuestWarningWindow", false);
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

			PrefabsManager _prefabs = Add<PrefabsManager>(Root("PrefabsManager"));
			_prefabs._prefabsLoadNameList = new string[0];
			_prefabs._prefabsLoadCountList = new int[0];
			Activate(_prefabs);

			GameObject _blackRoot = Root("BlackScene");
			BlackScene _black = Add<BlackScene>(_blackRoot);
			_black._objectPanel = Child(_blackRoot, "Panel", false);
			_black._widgetBlack = Add<UIWidget>(_black._objectPanel);
			Activate(_black);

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
			Activate(_loading);
		}

		static void BuildLobby()
		{
			AddFindObjectManager();
			if (Resources.Load(CurrencyButtonPrefab) == null)
			{
				EngineHost.CreatePrefab(CurrencyButtonPrefab, "Button - Currency");
			}

			GameObject _infoRoot = Root("MainInfo");
			MainInfo _info = Add<MainInfo>(_infoRoot);
			_info._objectLobbyArarm = Child(_infoRoot, "LobbyArarm", false);
			_info._objectMissionButtonCount = Child(_infoRoot, "MissionButtonCount", false);

			GameObject _questRoot = Root("MainQuestHelper");
			MainQuestHelper _quest = Add<MainQuestHelper>(_questRoot);
			_quest._objectMainQuestWindow = Child(_questRoot, "MainQuestWindow", false);
			_quest._objectActiveCheckList = new GameObject[0];
			_quest._objectDisableCheckList = new GameObject[0];
			_quest._objectQuestButton = Child(_questRoot, "QuestButton", false);
			Activate(_quest);

			Activate(Add<FestivalManager>(Root("_FestivalManager")));

			LobbyCreator _creator = Add<LobbyCreator>(Root("LobbyCreator"));
			_creator._objectMainInfo = _infoRoot;
			_creator._objectUiMoveController = Child(_creator.gameObject, "UiMoveController", true);

			Activate(_info);
			Activate(_creator);
		}

		static void AddFindObjectManager()
		{
			FindObjectManager _manager = Add<FindObjectManager>(Root("FindObjectManager"));
			_manager._objectFindList = new GameObject[0];
			Activate(_manager);
		}

		/// <summary>A scene root, inactive until its scripts' fields are set (as a loaded scene's are before Awake).</summary>
		static GameObject Root(string _name)
		{
			GameObject _object = new GameObject(_name);
			_object.SetActive(false);
			return _object;
		}

		static GameObject Child(GameObject _parent, string _name, bool _active)
		{
			GameObject _object = new GameObject(_name);
			_object.transform.SetParent(_parent.transform, false);
			_object.SetActive(_active);
			return _object;
		}

		static T Add<T>(GameObject _object) where T : Component
		{
			return _object.AddComponent<T>();
		}

		static void Activate(Component _component)
		{
			_component.gameObject.SetActive(true);
		}
	}
}
