/*
 * Runs a settings screen. In Awake it gives each active setting button this GameObject as its
 * callback target through SendMessage("SetEventTrigger"), so the buttons can later send
 * "SelectButtonType" back. Awake also shows or hides the admin, service-center, region, language
 * and voice buttons based on the user data type, the live build flag and the Korean build flag.
 * UpdateSettingContain refreshes every button, the labels and the locale- and login-dependent
 * buttons. Toggle settings flip between 0 and 1 in GameSettingManager, while choosing a language
 * stores it and reloads level 1. OnDisable closes the language popup and saves prefs.
 */
using UnityEngine;

public class GameSettingContain : MonoBehaviour
{
	/// <summary>
	/// The loops in Awake and UpdateSettingContain stop at 17 and also check Length, so a shorter
	/// inspector array is fine, but entries past index 16 are never reached.
	/// </summary>
	public GameObject[]	_objectSettingButtons	= new GameObject[17];

	public GameObject	_objectGearingWindow;
	public GameObject	_objectAccountChangeWindow;
	public GameObject	_objectSelectRegionWindow;
	public GameObject	_objectSelectLanguageWindow;
	public GameObject	_objectSelectLanguageGrid;
	public GameObject	_objectJewelyInfoWindow;

	public GameObject	_objectJewelyInfoButton;
	public GameObject	_objectJewelyInfoButtonEmpty;
	public GameObject	_objectSpecificProductButton;

	public GameObject	_objectEULABUtton;
	public GameObject	_objectPrivacyPoliciesButton;
	public GameObject	_objectAccountResetWindow;

	public GameObject	_objectInfoSort;

	//state label
	public UILabel		_labelGameVer;
	public UILabel		_labelUserId;
	public GameObject	_objectFaceBookLoginButton;
	public GameObject	_objectGoogleLoginButton;
	public GameObject	_objectGameCenterLoginButton;
	public GameObject	_objectFaceBookLogOutButton;
	public GameObject	_objectGoogleLogOutButton;
	public GameObject	_objectGameCenterLogOutButton;
	public GameObject	_objectGlobalPlatformState;

	public GameObject	_objectAdminButtons;
	public GameObject	_objectServiceCenterButton;
	public GameObject	_objectLanguageButton;
	public GameObject	_objectSelectRegionButton;
	public GameObject	_objectVoiceLanguageButton;
	public GameObject	_objectVoiceWindow;
	public GameObject	_objectVoiceGrid;

	public GameObject	_objectRecoveryButton;
	public GameObject	_objectRecoveryRewardWindow;

	public GameObject	_objectGameSecessionButton;
	/// <summary>
	/// Created from a prefab on the first OnClickGameSecession call and reused on later clicks.
	/// </summary>
	private GameObject	_objectSecessionWindow;
	/// <summary>
	/// Used both as the prefab file name under the Resources path and as the name of the instance.
	/// </summary>
	private string 		_createWindowName = "UserGameSecessionWindow - Modal";



	/// <summary>
	/// Created the first time OnClickServiceCenter needs it, then kept.
	/// </summary>
	private EmailCenter _emailCenter;
	void Awake()
	{
		// Only buttons active at Awake get this target, and nothing else here sends
		// SetEventTrigger.
		for (int i = 0; i < 17; ++i)
		{
			if( i < _objectSettingButtons.Length )
			{
				if(_objectSettingButtons[i] != null && _objectSettingButtons[i].activeInHierarchy)
				{
					_objectSettingButtons[i].SendMessage("SetEventTrigger", this.gameObject);
				}
			}
		}

		// A user data type of 1 shows the admin buttons and also keeps the service-center button
		// visible on non-live builds.
		if(UserDataManager.UserData.GetUserDataType() == 1)
		{
			_objectAdminButtons.SetActive(true);
		}

		if(GameUtil.IsBuildLive() == false && UserDataManager.UserData.GetUserDataType() != 1)
		{
			_objectServiceCenterButton.SetActive(false);
		}

		// Korean builds hide region and language selection and show voice language; all other
		// builds do the reverse.
		_objectSelectRegionButton.SetActive(IsUseAbleButtonByLocaleType());
		_objectLanguageButton.SetActive(IsUseAbleButtonByLocaleType());
		_objectVoiceLanguageButton.SetActive(!IsUseAbleButtonByLocaleType());
	}

	private bool IsUseAbleButtonByLocaleType()
	{
		if(AppLocaleData.IsKORBuild() == true)
		{
			return false;
		}

		return true;
	}

	void OnDisable()
	{
		// When IsNotChangeLevel returns true, the popup stays as it is and nothing is saved.
		if(LoadingManager.IsNotChangeLevel() == true)
			return;

		UnSelectWindow();

		GameSettingManager.SaveUserDataPrefs();
	}

	void SelectWindow()
	{
		UpdateSettingContain();
	}

	void UpdateSettingContain()
	{
		// Each active button re-reads its stored value; for example, a gage bar sets its slider to
		// the stored volume.
		for (int i = 0; i < 17; ++i)
		{
			if( i < _objectSettingButtons.Length )
			{
				if(_objectSettingButtons[i] != null && _objectSettingButtons[i].activeInHierarchy)
					_objectSettingButtons[i].SendMessage("SetGameSettingButton");
			}
		}

		// Localized prefix, app version, a dot, then the server name; for example, prefix "Ver ",
		// version "1.0.3" and server "qa" give "Ver 1.0.3.qa".
		_labelGameVer.text = string.Format("{0}{1}.{2}", LocalTextData.GetLocalText(1091), Application.version, GameUtil.GetBuildServerName());
		_labelUserId.text = UserDataManager.UserData.GetPlatformGameId();
		_objectInfoSort.SendMessage("Sort");

		// Everything is hidden first, so the switch below only has to enable what matches the
		// current login type.
		_objectFaceBookLoginButton.SetActive(false);
		_objectGoogleLoginButton.SetActive(false);
		_objectGameCenterLoginButton.SetActive(false);
		_objectFaceBookLogOutButton.SetActive(false);
		_objectGoogleLogOutButton.SetActive(false);
		_objectGameCenterLogOutButton.SetActive(false);
		_objectGlobalPlatformState.SetActive(false);

		
		_objectJewelyInfoButtonEmpty.SetActive(AppLocaleData.IsKORBuild());
		_objectJewelyInfoButton.SetActive(AppLocaleData.IsGlobal());
		_objectEULABUtton.SetActive(AppLocaleData.IsGlobal());
		_objectPrivacyPoliciesButton.SetActive(AppLocaleData.IsGlobal());
		// Shown only when a specific-product URL is configured; OnClickSpecificProduct checks the
		// same condition again.
		_objectSpecificProductButton.SetActive(string.IsNullOrEmpty(AppURLData.GetSpecificProductURL()) == false);
		_objectGameSecessionButton.SetActive( AppURLData.IsAbleGameSecession());

		CheckRecoveryRewardWindow();

		if(AppLocaleData.IsKORBuild() == true)
		{
			// Guests get Facebook and Google login buttons, and a linked Facebook, Google or Game
			// Center account gets only its own logout button. Naver or any unlisted type leaves
			// them all hidden.
			switch((PlatformLoginType)UserDataManager.UserData.GetPlatformLoginType())
			{
			case PlatformLoginType.PLT_GUEST:
				_objectFaceBookLoginButton.SetActive(true);
				_objectGoogleLoginButton.SetActive(true);
				break;
			case PlatformLoginType.PLT_FACEBOOK:
				_objectFaceBookLogOutButton.SetActive(true);
				break;
			case PlatformLoginType.PLT_GOOGLE:
				_objectGoogleLogOutButton.SetActive(true);
				break;
			case PlatformLoginType.PLT_GAME_CENTER:
				_objectGameCenterLogOutButton.SetActive(true);
				break;
			case PlatformLoginType.PLT_NAVER:
				break;
			}
		}
		else
		{
			// Non-Korean builds show one platform state object instead of per-provider buttons.
			_objectGlobalPlatformState.SetActive(true);
		}
	}

	void UnSelectWindow()
	{
		_objectSelectLanguageWindow.SetActive(false);
		_objectSelectLanguageGrid.SetActive(false);
	}

	/// <summary>
	/// Reached when GameSettingLanguageButton sends "SelectButtonType" to the target set in Awake.
	/// Language opens the picker instead of toggling, and resolution shows a message box and then
	/// toggles like the default case.
	/// </summary>
	void SelectButtonType(GameSettingType _type)
	{
		switch(_type)
		{
		case GameSettingType.GST_SELECT_LANGUAGE:
			_objectSelectLanguageWindow.SetActive(true);
			_objectSelectLanguageGrid.SetActive(true);
			break;
		case GameSettingType.GST_FULLSCREEN_RESOLUTION:
			//해상도 알림 메세지
			if(FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2514), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
			}
			SaveSettingType(_type);
			break;
		default:
			SaveSettingType(_type);
			break;
		}
	}


	/// <summary>
	/// Flips a two-state setting: a setting that is currently on is stored as 0, any other as 1.
	/// </summary>
	void SaveSettingType(GameSettingType _type)
	{
		int		_state = 1;
		if(GameSettingManager.GameSettingData.IsGameSettingStateByType(_type))
		{
			_state = 0;
		}

		GameSettingManager.GameSettingData.SetGameSettingInfoByType(_type, _state);
	}

	public void OnClickVoiceSelectButton()
	{
		// Window and grid each flip based on their own current state, so they can drift apart if
		// one is changed elsewhere.
		_objectVoiceWindow.SetActive( _objectVoiceWindow.activeInHierarchy == false );
		_objectVoiceGrid.SetActive( _objectVoiceGrid.activeInHierarchy == false );
	}

	void SelectVoiceType( VoiceType _type )
	{
		// Stores the voice enum's integer value as the voice language setting.
		GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_VOICE_LANGUAGE, (int)_type);
	}

	void SelectLanguegeType(LanguegeType _type)
	{


		// Keeps the currently selected region and sends the new language converted to the
		// platform's locale form.
		PlatformManager.ChangeUserRegionInfo( AppLocaleData.GetSelectRegion().ToString(), 
		                                     AppLocaleData.ConvertLanguegeTypeByBribevelLocale((LanguegeType)_type) );
		
		GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SELECT_LANGUAGE, (int)_type);
		
		// Both the settings store and AppLocaleData receive the new language before the reload.
		AppLocaleData.SetUserSelectLanguege((int)_type);
		
		// With a BlackScene instance the reload waits for the fade-in to complete; without one it
		// happens at once.
		if(BlackScene.instance)
		{
			BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadReGameScene));
		}
		else
		{
			LoadReGameScene();
		}
	}

	void LoadReGameScene()
	{
		// Same reload that OnClickDQ and OnClickLive perform: level 1 with an empty string
		// argument.
		LoadingManager.LoadLevelDirect(1, string.Empty);
	}

	public void OnClickCloseLanguegePop()
	{
		_objectSelectLanguageWindow.SetActive(false);
		_objectSelectLanguageGrid.SetActive(false);
	}

	public void OnClickServiceCenter()
	{
		// Opens an email form when IsEmailCustomerCenter("JP") is true, otherwise the platform
		// customer center.
		if(AppLocaleData.IsEmailCustomerCenter("JP") == true)
		{
			if(_emailCenter == null)
			{
				_emailCenter = new EmailCenter();
			}
			_emailCenter.OnSetEmailForm();
		}
		else
		{
			PlatformManager.OpenCustomerCenter();
		}
	}

	public void OnClickCommunity()
	{
		BrowndustPluginManager.Instance.BrownDustHome();
	}

	public void OnClickAccountChange()
	{
		_objectAccountChangeWindow.SetActive(true);
	}

	void OpenWebView(string _web, string _title)
	{
		string _fullUrl = string.Format("{0}", _web);
		WebViewManager.instance.OnOpenEvent(_fullUrl, WebViewType.WVT_NORMAL);
	}

	public void OnClickDQ()
	{
		// Sets the GameUtil execution flag and then reloads level 1; OnClickLive does the same
		// with the other flag.
		GameUtil.SetDQExcute();
		LoadingManager.LoadLevelDirect(1, string.Empty);
	}

	public void OnClickLive()
	{
		GameUtil.SetLiveExcute();
		LoadingManager.LoadLevelDirect(1, string.Empty);
	}

	public void	OnClickSelectRegion()
	{
		_objectSelectRegionWindow.SetActive(true);
		// Passes the currently selected region to the window after activating it.
		_objectSelectRegionWindow.SendMessage("SelectRegion", AppLocaleData.GetSelectRegion());
	}

	public void OnClickJewelyInfo()
	{
		_objectJewelyInfoWindow.SetActive(true);
	}

	public void OnClickSpecificProduct()
	{
		if(string.IsNullOrEmpty(AppURLData.GetSpecificProductURL()) == false)
		{
			Application.OpenURL(AppURLData.GetSpecificProductURL());
		}
	}

	public void OnClickEULA()
	{
		if(WebViewManager.instance)
		{
			// The EULA and privacy links come from patch text entries; without a WebViewManager
			// instance nothing opens.
			WebViewManager.instance.OnOpenEvent (AppPatchTextData.GetLocalText(85), WebViewType.WVT_NORMAL);
		}
	}
	public void OnClickPrivacyPolicies()
	{
        if(WebViewManager.instance)
		{
			WebViewManager.instance.OnOpenEvent (AppPatchTextData.GetLocalText(86), WebViewType.WVT_NORMAL);
		}
	}

	public void OnClickAccountReset()
	{
		_objectAccountResetWindow.SetActive(true);
	}


	public void OnClickRecoveryRewardButton()
	{
		if( _objectRecoveryRewardWindow != null )
		{
			_objectRecoveryRewardWindow.SetActive( true );
			_objectRecoveryRewardWindow.SendMessage( "SetRecoveryRewardData" );
		}
	}

	void CheckRecoveryRewardWindow()
	{
		if( _objectRecoveryRewardWindow != null )
		{
			// The recovery button is enabled only when a reward window is assigned, and
			// OnClickRecoveryRewardButton checks the same field.
			_objectRecoveryButton.SendMessage( "SetButtonEnable", true );
		}
		else
		{
			_objectRecoveryButton.SendMessage( "SetButtonEnable", false );
		}
	}

	public void OnClickGameSecession()
	{
		// Same flag that decides the button's visibility in UpdateSettingContain.
		if( AppURLData.IsAbleGameSecession() == false )
			return;

		// The window is created at most once, under the "Modals" root. If FindObjectManager or
		// that root is missing, nothing is created and the click does nothing.
		if (_objectSecessionWindow == null && FindObjectManager.instance)
		{
			GameObject _modalRootObject = FindObjectManager.instance.GetObject("Modals");

			if( _modalRootObject == null )
				return;

			// Loaded from Resources, then placed under the modal root at unit scale and zero local
			// position.
			_objectSecessionWindow = Instantiate(Resources.Load("Prefabs/GameSecessionWindow/" + _createWindowName, typeof(GameObject)) as GameObject,Vector3.zero, Quaternion.identity ) as GameObject;
			_objectSecessionWindow.name		= _createWindowName;
			Transform	myt	= _objectSecessionWindow.transform;
			myt.parent		= _modalRootObject.transform;
			myt.localScale	= Vector3.one;
			myt.localPosition = Vector3.zero;
		}

		// Later clicks just reactivate the window that already exists.
		if (_objectSecessionWindow != null)
		{	
			_objectSecessionWindow.SetActive(true);
		}	
	}

}
