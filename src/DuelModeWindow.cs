/*
 * Drives the duel-mode lobby screen and its deck-setting sub-screen. OnEnable resets the battle
 * mode, hides every button and asks the web server for the owner's duel data and duel history.
 * When the duel data arrives, a one-frame delay and a fade lead to SetWindow, which lays out
 * either the main or the setting screen from _windowState. On the main screen, CheckButtonState
 * picks the start-button state and restarts the remaining-time countdown. Switching screens hides
 * the panels, sends a camera-move message to the deck batch manager and rebuilds the layout after
 * a delay. Several private methods have no caller in this class, so Unity messaging can reach them
 * only by their names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class DuelModeWindow : MonoBehaviour 
{
	
	/// <summary>
	/// Takes many commands by message name (SetEventTrigger, MoveDeckSetting, MoveNormal,
	/// SetDirectCamPos and others). OnEnable activates it, and OnDisable deactivates it only when
	/// the window closes outside a level change.
	/// </summary>
	public GameObject _objectDeckBatchManager;
	public GameObject _objectPopularCharWindow;
	public GameObject _objectWeekRewardEffect;
	public GameObject _objectRewardWindow;
	public GameObject _objectDeckSttingTitle;
	public GameObject _objectDeckSettingButton;
	public GameObject _objectMainButton;
	public GameObject _objectRepeatButton;
	public GameObject _objectBattleStartButton;
	public GameObject _objectTutorialButton;
	public GameObject _objectShopButton;
	public GameObject _objectTopRankingButton;
	public GameObject _objectRewardWindowButton;
	public GameObject _objectPopularCharButton;
	
	public UILabel _labelStartButton;

	public Vector3 _cameraMainPos;
	public Vector3 _tileMainPos;

	/// <summary>
	/// Each element gets "SetHide" in HideProcess and "SetShow" with 0 at the end of SetWindow, so
	/// a null slot would throw in both places.
	/// </summary>
	public GameObject[] _objectTransfom;

	public Transform _transCurrencyParent;
	public Transform _transParent;
    public Vector3 _tierIconPos;
    public UILabel _labelRemainTime;
    public Color _colorOpenTop;
    public Color _colorOpenBot;
    public Color _colorCloseTop;
    public Color _colorCloseBot;

    public GameObject _objectDuelHistory;
    public GameObject _objectDuelHistoryTabWindow;
    public Transform _effectParent;

    private GameObject _objectTierEffect;
	public DeckBatchCamMoveData _camModeData;

    /// <summary>
    /// The Vector3.one defaults hold only until Awake stores the scene positions. CheckButtonState
    /// moves both buttons away for an empty deck and puts them back from these two fields.
    /// </summary>
    private Vector3 _deckSettingButtonPos = Vector3.one;
	private Vector3 _tutorialButtonPos = Vector3.one;
	private GameObject _objectDuelNewbieWindow;
	private GameObject _objectCurrency;
	private GameObject _objectDuelTierIcon;
	private Transform _transfromDeckSettingButton;
	private Transform _transformTutorialButton;
	
	/// <summary>
	/// Assigned only through SetWeekRewardGoodsList, which has no caller in this class.
	/// OnCompletWeekReward reads it.
	/// </summary>
	private List<RandomGoodsBasic> _weekRewardList;
	/// <summary>
	/// Set from DuelModeManager and forced to true when the week reward has not been acquired.
	/// DuelNewSeasonCheck then chooses between the new-season message and the tier-change effect.
	/// </summary>
	private bool _isNewSeason;
	/// <summary>
	/// Filled when the owner lacks duel swords. OnMsgOk and OnBuyFailed later read its price type,
	/// code and count.
	/// </summary>
	private GoodsDataBasic _duelSwordGoodsBaisc;
    private GameObject _objectTopRankingWindow;
    /// <summary>
    /// Found through FindObjectManager the first time rankings finish loading, then kept in
    /// _objectTopRankingWindow.
    /// </summary>
    private string _stringTopRankingWindow = "TopRankingWindow - Modal";
	
	/// <summary>
	/// MAIN and SETTING pick the layout in SetWindow and the back behaviour in OnClose. NONE is set
	/// only by OnClose just before the window is disabled.
	/// </summary>
	private enum DuelModeWindowStateType
	{
		DMWT_NONE = 0,
		DMWT_MAIN,
		DMWT_SETTING,
	}
	
	private DuelModeWindowStateType _windowState;
	
	/// <summary>
	/// Records which confirmation box is open, so the shared OnMsgOk handler knows whether to leave
	/// deck setting or to buy duel swords. OnEnable resets it to NONE.
	/// </summary>
	private enum DuelModeWindowMessageType
	{
		DMWMT_NONE = 0,
		DMWMT_DECKSETTING,
		DMWMT_BUY_DUELSWORD_CHARGE,
	}
	
	private DuelModeWindowMessageType _windowMessageType;
	/// <summary>
	/// Rewritten in CheckButtonState, where later checks override earlier ones: an entry time limit
	/// beats break time, and break time beats the empty-deck or NONE result.
	/// </summary>
	private DuelBattleStartButtonState _duelModeState;
    /// <summary>
    /// Kept across history refreshes so the history window reopens on the same tab. OnEnable resets
    /// it to 0.
    /// </summary>
    private int _currentHistroyWindowTabIndex;

    private void Awake()
	{
		// parent is assigned after Instantiate, and Unity keeps the world transform on that
		// assignment. Local scale and position are therefore reset so the button sits exactly on
		// its parent.
		_objectCurrency = GameObject.Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		Transform trans = _objectCurrency.transform;
		
		trans.parent = _transCurrencyParent;
		trans.localScale = Vector3.one;
		trans.localPosition = Vector3.zero;
		
		_objectCurrency.SetActive(true);
		_objectCurrency.SendMessage("SetCurrencyElementType", GameUtil.ParseInt((byte)ElementType.ET_DUEL_SWORD_POINT));
		
		// Created hidden. Only SetTierIcon turns it on, once rank data is known.
		_objectDuelTierIcon = GameObject.Instantiate(Resources.Load("Prefabs/Icon/DuelTierIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		Transform _iconTrans = _objectDuelTierIcon.transform;
		
		_iconTrans.parent = _transParent;
		_iconTrans.localScale = Vector3.one;
		_iconTrans.localPosition = _tierIconPos;
		_objectDuelTierIcon.SetActive(false);
		
		_transfromDeckSettingButton = _objectDeckSettingButton.transform;
		_transformTutorialButton = _objectTutorialButton.transform;
		
		// Stored before CheckButtonState can move the buttons, so their layout positions can be
		// restored later.
		_deckSettingButtonPos = _transfromDeckSettingButton.localPosition;
		_tutorialButtonPos = _transformTutorialButton.localPosition;
	}
	
	private void OnEnable()
	{
		// Any message box left open from an earlier visit must not send OnMsgOk down an old path.
		_windowMessageType = DuelModeWindowMessageType.DMWMT_NONE;

        BattleRepeatManager.SetBattleRepeat(false);

        // Puts the battle manager into the main-batch duel mode with the duel map before the deck
        // batch manager is turned on and reads that data.
        BattlePlayManager.SetBackgroundMapIndex(DuelModeData.GetData()._duelBattleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH, true);
		
        _windowState = DuelModeWindowStateType.DMWT_MAIN;
		
        BattlePlayManager.SetPlayDataByDuelDeckSetting();
        _objectDeckBatchManager.SetActive(true);
        _objectDeckBatchManager.SendMessage("SetEventTrigger",				gameObject);
		_objectDeckBatchManager.SendMessage("SetBattleMap",					1);
		
		// Every button stays hidden until the duel data returns and SetWindow shows the right set.
		_objectMainButton.SetActive(false);
		_objectDeckSttingTitle.SetActive(false);
		_objectDeckSettingButton.SetActive(false);
		_objectShopButton.SetActive(false);
		_objectTopRankingButton.SetActive(false);
		_objectPopularCharButton.SetActive(false);
		_objectRewardWindowButton.SetActive(false);
		_objectBattleStartButton.SetActive(false);
        _objectRepeatButton.SetActive(false);

		_objectDuelTierIcon.SetActive(false);
		
		if(_objectDuelNewbieWindow != null)
		{
			_objectDuelNewbieWindow.SetActive(false);
		}
		
		HideProcess();

        _currentHistroyWindowTabIndex = 0;

        // Two independent requests: the duel data completion builds the window, and the history
        // completion opens the history panel. Nothing here depends on which one finishes first.
        WebServerModule.instance.Request(new OwnerDuelDataRequest(new WebRequestBasic.RequestCompleteDelegate(OnCompleteDuelDataRequest)));
        WebServerModule.instance.Request(new DuelHistoryRequest(DuelHistoryManager.GetLastIndex(), new WebRequestBasic.RequestCompleteDelegate(UpdateHistoryWindow)));
    }

    /// <summary>
    /// Stores the tab the player picked so UpdateHistoryWindow can reselect it. It has no caller in
    /// this class.
    /// </summary>
    private void CurrentSelectIndex(int _index)
    {
        _currentHistroyWindowTabIndex = _index;
    }

    private void UpdateHistoryWindow()
    {
        // DuelHistoryManager may replace the stored index. The window is then forced to that tab
        // with OnFixedSelect and the result stored back.
        _currentHistroyWindowTabIndex = DuelHistoryManager.GUIGetHistoryTabIndex(_currentHistroyWindowTabIndex);

        _objectDuelHistory.SetActive(true);
        _objectDuelHistoryTabWindow.SendMessage("OnFixedSelect", _currentHistroyWindowTabIndex);
    }

    private void OnDisable()
	{
        // While a level change is under way, disabling this window leaves the deck manager, music
        // and repeat flag untouched. The check below is then always true on the path that reaches
        // it.
        if (LoadingManager.IsNotChangeLevel() == true)
        {
            return;
        }
		
        // Uses Unity's object truth test, so a destroyed manager is skipped as well as a null one.
        if(_objectDeckBatchManager)
        {
            _objectDeckBatchManager.SetActive(false);
        }
		
		if (LoadingManager.IsNotChangeLevel() == false)
		{
			GameUtil.PlayAudio(SoundType.ST_BGM,					SoundExtendData.Data._mainLobby);
		}

        // Leaving the duel lobby always clears repeat mode and lifts the extend-window button
        // block.
        BattleRepeatManager.SetBattleRepeat(false);
       
        BackButtonManager.SetBattleReadyExtendWindowButtonBlock(false);
    }
	
	/// <summary>
	/// Back steps one level at a time. From deck setting it goes to main, which may first ask to
	/// confirm a deck change. A visible tier effect gets the click so it can close itself.
	/// Otherwise the camera is reset and the object is disabled, which runs OnDisable.
	/// </summary>
	private void OnClose()
	{
		if(_windowState == DuelModeWindowStateType.DMWT_SETTING)
		{
			OnClickDuelMain();
			return;
		}

        if (_objectTierEffect != null && _objectTierEffect.activeInHierarchy == true)
        {
            _objectTierEffect.SendMessage("OnClick");
            return;
        }
        
        _windowState = DuelModeWindowStateType.DMWT_NONE;

        _objectDeckBatchManager.SendMessage("SetDirectCamPos",			Vector3.zero);
		gameObject.SetActive(false);
	}

	private void CreateDuelNewbieWindow()
	{
        // Built at most once, parented to this window and left inactive. CheckButtonState decides
        // when to show it.
        if (_objectDuelNewbieWindow == null)
        {
            _objectDuelNewbieWindow = GameObject.Instantiate(Resources.Load("Prefabs/DuelGUI/DuelNewbieWindow", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            Transform trans = _objectDuelNewbieWindow.transform;

            trans.parent = transform;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;

            _objectDuelNewbieWindow.SetActive(false);
        }
    }
	
	/// <summary>
	/// Example: with cards in the deck, a duel week state of 0 and 12 restartable seconds, the
	/// state goes NONE, then BREAK_TIME, then ENTRY_TIMELIMIT, and the last one is what the start
	/// button receives.
	/// </summary>
	private void CheckButtonState()
	{
        BattlePlayData _duelData = BattlePlayManager.GetOwnerPlayData();

		// An empty duel deck opens the newbie window with this window as its event target. It also
		// moves the deck setting and tutorial buttons to y 10000, away from their saved positions.
		if(_duelData.GetDeckCharDataCount(true) == 0)
        {
            _duelModeState = DuelBattleStartButtonState.DBSBS_EMPTY_DECK;

            CreateDuelNewbieWindow();

            if (_objectDuelNewbieWindow != null)
            {
                _objectDuelNewbieWindow.SetActive(true);
                _objectDuelNewbieWindow.SendMessage("SetEventTrigger",  gameObject);
                _objectDuelNewbieWindow.SendMessage("SetShow");
            }

            _transfromDeckSettingButton.localPosition = new Vector3(0.0f, 10000.0f, 0.0f);
            _transformTutorialButton.localPosition = new Vector3(0.0f, 10000.0f, 0.0f);
        }
        else
        {
            _duelModeState = DuelBattleStartButtonState.NONE;

            if (_objectDuelNewbieWindow != null && _objectDuelNewbieWindow.activeInHierarchy == true)
            {
                _objectDuelNewbieWindow.SendMessage("SetHide");
            }

            _transfromDeckSettingButton.localPosition = _deckSettingButtonPos;
			_transformTutorialButton.localPosition = _tutorialButtonPos;
		}
		
		if(GlobalDateManager.GetDuelWeekState() == 0)
		{
			_duelModeState = DuelBattleStartButtonState.DBSBS_BREAK_TIME;
		}
		
		if(DuelModeManager.GetRestartableSec() > 0.0f)
		{
			_duelModeState = DuelBattleStartButtonState.DBSBS_ENTRY_TIMELIMIT;
		}
		
		// The start button is told only while active. SetWindow activates it before calling this
		// method, so the main screen always gets the state.
		if (_objectBattleStartButton.activeInHierarchy == true)
        {
            _objectBattleStartButton.SendMessage("ObjectTriger", gameObject);
            _objectBattleStartButton.SendMessage("SetButton", _duelModeState);
        }

        // The countdown is started by name, so it must be stopped by the same name. Stopping first
        // ensures only one countdown writes the label.
        StopCoroutine("RamainTimeProcess");
        StartCoroutine("RamainTimeProcess", GlobalDateManager.GetDuelWeekRemainSeconds());
    }
	
	private void SetDuelModeState(DuelBattleStartButtonState _state)
	{
		_duelModeState = _state;
	}

    /// <summary>
    /// In the entry-time-limit state, the click is ignored while BattlePlayManager reports a
    /// restart as possible. Otherwise the local checks decide between sending a start request and
    /// OnFailBattleStart.
    /// </summary>
    public void OnClickBattleStart()
	{
		if(_duelModeState == DuelBattleStartButtonState.DBSBS_ENTRY_TIMELIMIT)
		{
			if(BattlePlayManager.IsDuelRestartable() == true)
			{
				return;
			}
		}
		
		if(IsBattleModeTypeCheck() == true)
		{
			WebServerModule.instance.Request(new OwnerDuelModeStartRequest(gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompleteBattleStart)));
		}
		else
		{
			OnBattleStartException();
		}
	}
	
	/// <summary>
	/// Checks run in a fixed order and the first failure stops the rest: match sync delay, duel
	/// swords (which may open a buy box), week break time with a message, then inventory space.
	/// </summary>
	private bool IsBattleModeTypeCheck()
	{
		if(DuelModeManager.IsMatchSyncDelay() == true)
		{
			return false;
		}
		
		if(IsChecDuelSwordAbleBattle(DuelModeData.GetData()._duelSwordPoint) == false)
		{
			return false;
		}
		
		if(GlobalDateManager.GetDuelWeekState() == 0)
		{
			if(FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2356),		null,					MsgBoxType.MSG_SHADOW_OK,
				0.0f,				MsgCommandType.MCT_NONE,	string.Empty,			string.Empty,			"GUI1*textbar_char1"));
			}
			
			return false;
		}
		
		if(InventoryMaxCheckManager.instance && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
		{
			return false;
		}
		
		return true;
	}
	
	private void OnBattleStartException()
	{
		gameObject.SendMessage("OnFailBattleStart");
	}
	
	/// <summary>
	/// Compares the owner's duel swords with the amount the mode needs. If short and no sword goods
	/// exist, only a notice is shown. Otherwise a buy confirmation is built: "$" becomes the price
	/// currency name and count, and "@" becomes the duel sword name and the maximum. For example,
	/// 30 of a currency and a maximum of 5 fill the two parts as "&lt;currency&gt; 30" and
	/// "&lt;sword&gt; 5".
	/// </summary>
	private bool IsChecDuelSwordAbleBattle(int _needDuelSword)
	{
		if(UserDataManager.UserData.GetDuelSword() < _needDuelSword)
		{
			_duelSwordGoodsBaisc = ShopGoodsData.GetDuelSwordGoodsDataBasic();
			
			if(_duelSwordGoodsBaisc == null)
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2342), null,	MsgBoxType.MSG_SHADOW_OK,
                    0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                return false;
            }
			
            
			string _msg = LocalTextData.GetLocalText(2362);
			ElementType _elementType = (ElementType)_duelSwordGoodsBaisc._buyType;
			int _groupID = _duelSwordGoodsBaisc._buyCode;
			int _currentCount = _duelSwordGoodsBaisc._buyCount;
			
			// Set before the box opens so that its OK button comes back to OnMsgOk on the purchase
			// branch.
			_windowMessageType = DuelModeWindowMessageType.DMWMT_BUY_DUELSWORD_CHARGE;
			
            _msg = _msg.Replace("$", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(_duelSwordGoodsBaisc._buyType), _currentCount.ToString()));
            _msg = _msg.Replace("@", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB((int)ElementType.ET_DUEL_SWORD_POINT) , DuelModeData.GetData()._maxDuelSword));

			if(FindObjectManager.instance)
			{
				// This window is the message target, and the two numbers are text IDs passed to
				// the box. Returning false keeps the battle from starting until the purchase is
				// done.
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(_msg, 						_elementType, 					_groupID, 						_currentCount,
				gameObject, 				2166,						1693));
			}
			
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Runs once the server accepts the start. Repeat mode is announced first, then the battle
	/// manager is reinitialised into duel play mode with duel play data. The battle view scene
	/// loads only after the fade to black ends.
	/// </summary>
	private void OnCompleteBattleStart()
	{
        if (BattleRepeatManager.IsBattleRepeat())
        {
            gameObject.SendMessage("OnCompleteBattleRepeatStart");
        }

		BattlePlayManager.Initialize();
		
		BattlePlayManager.SetBackgroundMapIndex(DuelModeData.GetData()._duelBattleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DUEL_PLAY, true);
		
		BattlePlayManager.SetPlayDataByDuel();
		BattlePlayManager.StartBattle();
		
		BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadBattleViewScene));
	}

    private void LoadBattleViewScene()
	{
        GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");

        // The scene's map path comes from the background map index set in OnCompleteBattleStart.
        LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }
	
	/// <summary>
	/// Clears stored season info and then sends two ranking requests. Only the one created with 250
	/// has a completion handler, so only it opens the ranking window.
	/// </summary>
	public void OnClickTopRank()
	{
		ModeTopRankingManager.ClearTargetSeasonInfo(0, DuelModeManager.GetSeason());
		
		WebServerModule.instance.Request(new DuelRankingListRequest(0, null));
        WebServerModule.instance.Request(new DuelRankingListRequest(250, 
            new WebRequestBasic.RequestCompleteDelegate(OnCompleteDuelRankingList)));
	}
	
	private void OnCompleteDuelRankingList()
	{
        SetTierIcon();

        // The lookup happens once, and the found object is reused on later openings.
        if (_objectTopRankingWindow == null)
        {
            _objectTopRankingWindow = FindObjectManager.instance.GetObject(_stringTopRankingWindow);
        }

        if (_objectTopRankingWindow != null)
        {
            _objectTopRankingWindow.SetActive(true);
        	_objectTopRankingWindow.SendMessage("OpenTopRankingWindow", TopRankingModeType.TRMT_RANK_DUEL);
        }
	}
	
	/// <summary>
	/// Both popups open on their first tab. The 0 goes through GameUtil.ParseInt before it is sent.
	/// </summary>
	public void OnClickPopularChar()
	{
		_objectPopularCharWindow.SetActive(true);
		_objectPopularCharWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
	}
	
	public void OnClickWeekReward()
	{
		_objectRewardWindow.SetActive(true);
		_objectRewardWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
	}
	
	/// <summary>
	/// The duel data request has no completion handler here. Only the history request's completion
	/// refreshes the tier icon, the season and reward state, and the history window.
	/// </summary>
	public void OnClickRefresh()
	{
		DuelHistoryManager.CheckUILastUpdateIndex();

        WebServerModule.instance.Request(new OwnerDuelDataRequest(null));
        WebServerModule.instance.Request(new DuelHistoryRequest(DuelHistoryManager.GetLastIndex(), new WebRequestBasic.RequestCompleteDelegate(OnRefreshComplete)));
    }
	
	private void OnRefreshComplete()
	{
        SetTierIcon();
		CheckDuelModeState();
        UpdateHistoryWindow();
	}
	
	/// <summary>
	/// An unacquired week reward (0) counts as a new season and sends a reward request, whose
	/// completion shows the reward effect. Any other value goes straight to the season and
	/// tier-change check.
	/// </summary>
	private void CheckDuelModeState()
	{
		_isNewSeason = DuelModeManager.IsNewSeason();
		
		if(DuelModeManager.GetWeekRewardAcquire() == 0)
		{
            _isNewSeason = true;
		
			WebServerModule.instance.Request(new OwnerDuelWeekRankingRewardRequest(gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompletWeekReward)));
		}
		else
		{
			DuelNewSeasonCheck();
		}
	}
	
	private void SetWeekRewardGoodsList(List<RandomGoodsBasic> _goodsList)
	{
		_weekRewardList = _goodsList;
	}
	
	/// <summary>
	/// An empty or missing reward list shows nothing.
	/// </summary>
	private void OnCompletWeekReward()
    {
        if (_weekRewardList != null && _weekRewardList.Count > 0)
        {
            _objectWeekRewardEffect.SetActive(true);
            _objectWeekRewardEffect.SendMessage("SetEventTrigger",  gameObject);
            _objectWeekRewardEffect.SendMessage("SetWeekResult",    _weekRewardList);
        }
    }
	
	/// <summary>
	/// Re-entering setting is ignored. Otherwise the state becomes SETTING, the tier icon and
	/// panels hide, and the camera moves to the deck-setting view. SetWindow builds the setting
	/// layout 0.6 seconds later, roughly in step with that move.
	/// </summary>
	public void OnClickDeckSetting()
	{
		if(_windowState == DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}
		
        BackButtonManager.SetBattleReadyExtendWindowButtonBlock(false);
		
		gameObject.SendMessage("HideMainfo");

        _windowState = DuelModeWindowStateType.DMWT_SETTING;
		
		// The tutorial button may still be parked away by the empty-deck case, and the setting
		// screen shows it again.
		_transformTutorialButton.localPosition = _tutorialButtonPos;
        _objectDuelTierIcon.SetActive(false);
        HideProcess();

        _objectDeckBatchManager.SendMessage("MoveDeckSetting", _camModeData);
        StartCoroutine("DelaySetWindow", 0.6f);
    }
	
	/// <summary>
	/// With unsaved deck changes, a yes/no box opens. Yes continues in OnMsgOk, and No reaches
	/// OnMsgX, which does nothing, so the player stays in setting.
	/// </summary>
	public void OnClickDuelMain()
	{
        if (CharDeckManager.IsDeckChange() == true)
        {
            if (FindObjectManager.instance != null)
            {
                _windowMessageType = DuelModeWindowMessageType.DMWMT_DECKSETTING;

                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2326),      gameObject,
                                                                             MsgBoxType.MSG_YESNO,      0f,         2330,       2331));
            }

            return;
        }

        ChangeDuelMain();
	}

    /// <summary>
    /// Switches state and mode back to main and tells the batch window to leave deck editing. The
    /// main layout is not built here. OnCompleteHideProcess is the path in this class that moves
    /// the camera back and calls SetWindow.
    /// </summary>
    private void ChangeDuelMain()
    {
        GameUtil.LogWarning("ChangeDuelMain");

        if (_windowState == DuelModeWindowStateType.DMWT_MAIN)
        {
            return;
        }

        BackButtonManager.SetBattleReadyExtendWindowButtonBlock(true);

        gameObject.SendMessage("HideMainfo");

        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH, true);
        _windowState = DuelModeWindowStateType.DMWT_MAIN;

        HideProcess();

        _objectDeckBatchManager.SendMessage("StopDeckChangeCheckProcess");
        _objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "LeaveDeckBatchToHide");
    }
	
	private void OnCompleteHideProcess()
	{
		// The 0.2 second wait lets the camera start back to the normal view before the main
		// buttons reappear.
		_objectDeckBatchManager.SendMessage("MoveNormal", _camModeData);
		StartCoroutine("DelaySetWindow", 0.2f);
	}
	
	/// <summary>
	/// Places tilemap 1, the camera and the tiles at the inspector's main positions once the batch
	/// play data exists.
	/// </summary>
	private void OnCompleteBatchCreatePlayData()
	{
		_objectDeckBatchManager.SendMessage("SetTilemapTransform",		GameUtil.ParseInt(1));
		_objectDeckBatchManager.SendMessage("SetDirectCamPos",			_cameraMainPos);
		_objectDeckBatchManager.SendMessage("SetDirectTilePos",			_tileMainPos);
	}
	
	/// <summary>
	/// The window is built only after DelayStart's fade. The season and reward check runs right
	/// away.
	/// </summary>
	private void OnCompleteDuelDataRequest()
	{
		gameObject.SendMessage("HideMainfo");
		StartCoroutine("DelayStart");
		CheckDuelModeState();
		
		if(DuelModeManager.IsDuelTierChange() == true)
		{
			DuelModeManager.CommitTierIndex();
		}
	}
	
	private IEnumerator DelayStart()
	{
		// Waits one frame before the fade starts.
		yield return null;
		BlackScene.instance.SetFadeOut(new BlackScene.FadeCompleteDelegate(OnCompleteFadeOut), 0.3f);
	}

    private void OnCompleteFadeOut()
    {
        SetWindow();
    }

    /// <summary>
    /// MAIN shows the lobby buttons, the currency shop link, history and the delayed tier icon.
    /// SETTING stops the countdown, switches the battle mode and starts deck-change checking. Both
    /// states end by showing every panel and picking a background.
    /// </summary>
    private void SetWindow()
    {
        if (_windowState == DuelModeWindowStateType.DMWT_MAIN)
        {
            _objectMainButton.SetActive(false);
            _objectDeckSttingTitle.SetActive(false);
            _objectDeckSettingButton.SetActive(true);
            _objectShopButton.SetActive(true);
            _objectTopRankingButton.SetActive(true);
            _objectPopularCharButton.SetActive(true);
            _objectRewardWindowButton.SetActive(true);
            _objectBattleStartButton.SetActive(true);

            // Must follow activating the start button, because CheckButtonState messages that
            // button only while it is active.
            CheckButtonState();

            _objectRepeatButton.SetActive(true);

            _objectTutorialButton.SetActive(true);
            _objectTutorialButton.SendMessage("SetGroupNumber",     GameUtil.ParseInt((int)GroupNumberType.GNT_DUEL_START));

            _objectCurrency.SetActive(true);
            _objectCurrency.SendMessage("SetCurrencyShopLink");

            if (_objectDuelHistory.activeInHierarchy == true)
            {
                _objectDuelHistory.SendMessage("SetShow",       0.0f);
            }

            StartCoroutine("ShowTierIcon", 0.3f);
            _objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "SetDuelModeMainGridInit");

            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeDuelMain);
        }
        else if (_windowState == DuelModeWindowStateType.DMWT_SETTING)
        {
            // The setting screen has no time label, so the countdown is stopped here instead of
            // ticking in the background.
            StopCoroutine("RamainTimeProcess");

            BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DUEL_DECKSETTING, true);

            _objectMainButton.SetActive(true);
            _objectDeckSttingTitle.SetActive(true);
            _objectDeckSettingButton.SetActive(false);
            _objectShopButton.SetActive(false);
            _objectTopRankingButton.SetActive(false);
            _objectPopularCharButton.SetActive(false);
            _objectRewardWindowButton.SetActive(false);
            _objectBattleStartButton.SetActive(false);
            _objectRepeatButton.SetActive(false);

            _objectTutorialButton.SetActive(true);
            _objectTutorialButton.SendMessage("SetGroupNumber",     GameUtil.ParseInt((int)GroupNumberType.GNT_DUEL_DECK_SETTING));

            _objectCurrency.SetActive(false);

            if (_objectDuelHistory.activeInHierarchy == true)
            {
                _objectDuelHistory.SendMessage("SetHide");
            }

            _objectDeckBatchManager.SendMessage("StartDeckChangeCheckProcess");
            _objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "SetBattleReadyStart");
            _objectDeckBatchManager.SendMessage("SetDeckBatchType", (int)DeckBatchType.DBT_DUEL);

            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeDuelDeckSetting);
        }
        
        // Runs for every state, NONE included, so panels hidden by HideProcess come back after any
        // rebuild.
        for (int i = 0, max = _objectTransfom.Length; i < max; ++i)
        {
            _objectTransfom[i].SendMessage("SetShow",   0.0f);
        }

        // Any state other than MAIN, including NONE, gets the deck-setting background.
        if (_windowState == DuelModeWindowStateType.DMWT_MAIN)
        {
            gameObject.SendMessage("ChangeBackgroundType", BackgroundType.BG_DUEL_MODE_MAIN);
        }
        else
        {
            gameObject.SendMessage("ChangeBackgroundType", BackgroundType.BG_DECK_SETTING);
        }
    }
	
	/// <summary>
	/// Before repeat is unlocked, the message names the campaign stage that unlocks it. Once
	/// unlocked, each call flips the repeat flag, and only switching it on shows a notice.
	/// </summary>
	public void OnBattleRepeat()
	{
        if (GameDefaultData.IsAbleBattleRepeat() == false)
        {
            string _msg = LocalTextData.GetLocalText(2299);

            CampaignModeBattleBasic _cBattleBasic = CampaignModeData.Data(DataRegionIndex.DEFAULT_REGION).GetCampaignBattleBasicByNumber(GameDefaultData.Data._battleRepeatOpenCampaignStage);
            int _chapterNumber = _cBattleBasic._chapterIndex;
            int _stageNumber = CampaignModeData.Data(DataRegionIndex.DEFAULT_REGION).GetChapterStageNumberByNumber(GameDefaultData.Data._battleRepeatOpenCampaignStage);

            string _stageStringFormat = LocalTextData.GetLocalText(1495);
            // For example, chapter 2 and stage 7 give "2-7". This text replaces "@" in the stage
            // format, and the season text replaces "$".
            string _chapterStage = string.Format("{0}-{1}", _chapterNumber, _stageNumber);

            _stageStringFormat = _stageStringFormat.Replace("$", CampaignModeData.Data(DataRegionIndex.DEFAULT_REGION).GetSeasonLocalText());
            _stageStringFormat = _stageStringFormat.Replace("@", _chapterStage);

            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msg + LocalTextData.GetLocalText(30000) + " " + _stageStringFormat, null,             MsgBoxType.MSG_BASE,
                0.0f,                   MsgCommandType.MCT_NONE,    string.Empty,       string.Empty,       "GUI1*textbar_char1"));
            }

            return;
        }

        BattleRepeatManager.SetBattleRepeat(!BattleRepeatManager.IsBattleRepeat());

        if (BattleRepeatManager.IsBattleRepeat())
        {
            if (FindObjectManager.instance)
            {
                string _msg = LocalTextData.GetLocalText(2375);

                FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msg, null, MsgBoxType.MSG_SHADOW_OK,
                    0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
        }
    }

    private void HideProcess()
	{	
		for(int i = 0; i < _objectTransfom.Length; ++i)
		{
			_objectTransfom[i].SendMessage("SetHide");
		}
	}
	
	private IEnumerator DelaySetWindow(float _sec)
	{
		yield return new WaitForSeconds(_sec);
		SetWindow();
	}

	/// <summary>
	/// Shared yes handler for both boxes. On the deck branch, play data is reloaded from the duel
	/// deck setting and compared with the deck before the batch manager gets it and the screen
	/// returns to main. On the purchase branch, the owner's currency is checked against the price.
	/// </summary>
	private void OnMsgOk()
	{
        if (_windowMessageType == DuelModeWindowMessageType.DMWMT_DECKSETTING)
        {
            BattlePlayManager.SetPlayDataByDuelDeckSetting();
            CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetDuelDeck(), BattlePlayManager.GetOwnerPlayData());

            _objectDeckBatchManager.SendMessage("SetPlayData");
            ChangeDuelMain();
        }
        else if (_windowMessageType == DuelModeWindowMessageType.DMWMT_BUY_DUELSWORD_CHARGE)
        {
            // For example, a price of 50 jewels with only 30 owned opens the jewelry shop tab
            // instead of buying.
            if (UserDataManager.UserData.GetCurrencyCountByElementType(_duelSwordGoodsBaisc._buyType) < _duelSwordGoodsBaisc._buyCount)
            {
                // STT_AP is only a starting value. Each switch case either replaces it or returns.
                ShopTabType _tempType = ShopTabType.STT_AP;
                ElementType _goodsType = (ElementType)_duelSwordGoodsBaisc._buyType;

                switch (_goodsType)
                {
                    case ElementType.ET_GOLD:
                        _tempType = ShopTabType.STY_GOLD;
                        break;
                    case ElementType.ET_JEWELRY:
                        _tempType = ShopTabType.STY_JEWELRY;
                        break;
                    default:
                        if (FindObjectManager.instance)
                        {
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData("상점 이동 잘못된 접근 : " + ((ElementType)_duelSwordGoodsBaisc._buyType).ToString(), null, 
                                MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                        }
                        return;
                }

                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(_tempType, false));
                }

                return;
            }

            // The purchase completes in OnCompleteByDuelSwoard.
            PurchaseManager.Instance.OnRequest(new ShopRequestData(0, ShopType.ST_NORMAL, _duelSwordGoodsBaisc, null, OnCompleteByDuelSwoard));
        }
	}
	
	/// <summary>
	/// After the purchase the button state and countdown are rebuilt, and the AP recharge display
	/// is asked to update.
	/// </summary>
	private void OnCompleteByDuelSwoard()
	{
		CheckButtonState();
		
        gameObject.SendMessage("UpdateAPRecharge");
	}

	/// <summary>
	/// Reports a failed purchase by its price type. A resource shows its name with a text. Gold,
	/// jewelry, escort stone, medal and honor point show a lack-of-currency message. Any other type
	/// shows nothing.
	/// </summary>
	private void OnBuyFailed()
	{
		if(_duelSwordGoodsBaisc == null)
            return;

        ElementType _goodsType = (ElementType)_duelSwordGoodsBaisc._buyType;

        switch (_goodsType)
        {
            case ElementType.ET_RESOURCES:
                ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_duelSwordGoodsBaisc._buyCode);

                if (_resourcesBasic != null && FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(_resourcesBasic._nameNoneBB + LocalTextData.GetLocalText(237), null,
                                                                                MsgBoxType.MSG_TIMECLOSE,           1.0f,       MsgCommandType.MCT_NONE,    string.Empty,   string.Empty,
                                                                                "GUI1*textbar_char1"));
                }

                return;
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            {
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_duelSwordGoodsBaisc._buyType), null,
                                                                                MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
                                                                                "GUI1*textbar_char1"));
                }
                return;
            }
        }
    }
	
	/// <summary>
	/// Cancel keeps the current screen and leaves _windowMessageType unchanged.
	/// </summary>
	private void OnMsgX()
	{
		
	}

	/// <summary>
	/// A delay of 0 or less shows the icon at once, without waiting a frame.
	/// </summary>
	private IEnumerator ShowTierIcon(float _delay)
	{
        if (_delay > 0.0f)
        {
            yield return new WaitForSeconds(_delay);
        }

        SetTierIcon();
	}

	/// <summary>
	/// The next tier's index is one below the current one. The points still needed are that tier's
	/// rating minus the current rating. For example, a rating of 1450 with a next-tier rating of
	/// 1600 shows 150. With no next tier it shows 0.
	/// </summary>
	private void SetTierIcon()
	{
        int _currentDuelRank        = DuelModeManager.GetDuelRank();
		int _currentDuelRating      = DuelModeManager.GetDuelRating();
		int _remainRating           = 0;
		
		DuelBattleTierBasic _tierBasic   = DuelModeData.GetTierBasic(_currentDuelRank, _currentDuelRating);
		DuelBattleTierBasic _nextTierBasic = DuelModeData.GetTierBasicByIndex(_tierBasic._index - 1);
		
		if(_nextTierBasic != null)
		{
			_remainRating = _nextTierBasic._tierRating - _currentDuelRating;
		}

        _objectDuelTierIcon.SetActive(true);
		_objectDuelTierIcon.SendMessage("SetPivot",			DuelTierIcon.DuelTierPivot.DTP_Center);
		_objectDuelTierIcon.SendMessage("SetDuelTierBasic",	_tierBasic);
		_objectDuelTierIcon.SendMessage("SetTierName",		_tierBasic._tierName);
        _objectDuelTierIcon.SendMessage("SetDuelRanking",   _currentDuelRank);
        _objectDuelTierIcon.SendMessage("SetCurrentPoint",	_currentDuelRating);
		_objectDuelTierIcon.SendMessage("SetRemainPoint", _remainRating);
	}
	
	/// <summary>
	/// A new season plays a sound and names the current tier in a message. Otherwise a tier change
	/// shows the effect, built once under _effectParent and given the previous tier index. The tier
	/// index is committed in every case, so the next check sees no change.
	/// </summary>
	private void DuelNewSeasonCheck()
	{
		if(_isNewSeason == true)
		{
			if(FindObjectManager.instance)
			{
				DuelBattleTierBasic _tierBasic = DuelModeManager.GetCurrentDuelTierBasic();
				
				if(_tierBasic != null)
				{
					SoundManager.instance.PlayAudio(SoundType.ST_EFFECT,	SoundExtendData.Data._duelWeekChange);
					
					string _msg = LocalTextData.GetLocalText(2329);
					_msg = _msg.Replace("@", _tierBasic._tierName);
					
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msg, null,		MsgBoxType.MSG_SHADOW_OK,
					0.0f,	MsgCommandType.MCT_NONE,	string.Empty,	string.Empty,	"GUI1*textbar_char1"));
				}
			}
		}
		else
		{
            if(DuelModeManager.IsDuelTierChange()  == true)
            {
                if (_objectTierEffect == null)
                {
                    _objectTierEffect = Instantiate(Resources.Load("Prefabs/Effect/DuelTier_eff")) as GameObject;

                    Transform _tfEffect = _objectTierEffect.transform;

                    _tfEffect.parent = _effectParent;
                    _tfEffect.localPosition = Vector3.zero;
                    _tfEffect.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }

                _objectTierEffect.SetActive(true);
                _objectTierEffect.SendMessage("SetTierEffect", DuelModeManager.GetPrevDuelTierIndex());
            }
		}
		
		DuelModeManager.CommitTierIndex();
	}
	
	/// <summary>
	/// The three StartFail methods differ only in the text ID shown. None of them has a caller in
	/// this class.
	/// </summary>
	private void StartFailNotEnough()
	{
		if(FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2342),		null,		MsgBoxType.MSG_SHADOW_OK,
			0.0f,	MsgCommandType.MCT_NONE,	string.Empty,	string.Empty,	"GUI1*textbar_char1"));
		}
	}
	
	private void StartFailMatch()
	{
		if(FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2343),		null,		MsgBoxType.MSG_SHADOW_OK,
			0.0f,	MsgCommandType.MCT_NONE,	string.Empty,	string.Empty,	"GUI1*textbar_char1"));
		}
	}
	
	private void StartFailClose()
	{
		if(FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2377),		null,		MsgBoxType.MSG_SHADOW_OK,
			0.0f,	MsgCommandType.MCT_NONE,	string.Empty,	string.Empty,	"GUI1*textbar_char1"));
		}
	}

    /// <summary>
    /// Counts down the duel week. Week state 1 uses the open header and colors, and any other state
    /// uses the closed ones. With days left, the label shows days once and the coroutine stops.
    /// Otherwise it shows hours, then minutes, then a fixed text, updating every second. At zero it
    /// clears the label and asks for the global date, whose completion runs CheckButtonState and
    /// starts this coroutine again.
    /// </summary>
    IEnumerator RamainTimeProcess(int _seconds)
    {
        StringBuilder _sb = new StringBuilder();
        string _t = string.Empty;

        if(GlobalDateManager.GetDuelWeekState() == 1)
        {
            _t = LocalTextData.GetLocalText(2309);
            _labelRemainTime.gradientTop = _colorOpenTop;
            _labelRemainTime.gradientBottom = _colorOpenBot;
        }
        else
        {
            _t = LocalTextData.GetLocalText(2310);
            _labelRemainTime.gradientTop = _colorCloseTop;
            _labelRemainTime.gradientBottom = _colorCloseBot;
        }

        while (true)
        {
        	// StringBuilder.Replace changes the builder itself, so it is emptied and refilled with
        	// the header each pass before "@" is replaced.
        	_sb.Length = 0;
            _sb.Append(_t);
			
			int _remainDay = GameUtil.GetRemainDay(_seconds);
			
			if(_remainDay > 0)
			{
				_labelRemainTime.text  = _sb.Replace("@", _remainDay.ToString() + LocalTextData.GetLocalText(11)).ToString();
				yield break;
			}
			else
			{
				int _remainHour = GameUtil.GetRemainHour(_seconds);
				int _remainMinute = GameUtil.GetRemainMin(_seconds);
				int _remainSeconds = GameUtil.GetRemainSec(_seconds);
				
				if(_remainHour > 0)
				{
					_labelRemainTime.text  = _sb.Replace("@", _remainHour.ToString() + LocalTextData.GetLocalText(10)).ToString();
				}
				else if(_remainMinute > 0)
				{
					_labelRemainTime.text  = _sb.Replace("@", _remainMinute.ToString() + LocalTextData.GetLocalText(9)).ToString();
				}
				else if(_remainSeconds > 0)
				{
					_labelRemainTime.text  = _sb.Replace("@", LocalTextData.GetLocalText(1418)).ToString();
				}

				// At 0 seconds this overrides any text set above. For example, starting at 1 shows
				// the seconds text, waits, drops to 0, and on the next pass clears the label and
				// sends the request.
				if(_seconds == 0)
				{
					_labelRemainTime.text = string.Empty;
					WebServerModule.instance.Request(new GlobalDateRequest(new WebRequestBasic.RequestCompleteDelegate(CheckButtonState)));
					yield break;
				}
				
				yield return new WaitForSeconds(1.0f);
			}
			
            // Mathf.Max holds the count at 0 so the zero branch is reached instead of going
            // negative.
            _seconds = Mathf.Max(0, _seconds - 1);
        }
    }
}
