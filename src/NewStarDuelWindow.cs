/*
 * Runs the screen for the new star duel mode. On enable it checks the ban list and may play a
 * one-time briefing story. It then puts the deck batch scene into its main layout, asks the server
 * for owner duel data and history, and fades into the main window. _windowState switches the
 * layout between main (battle start, shop, ranking, rewards, countdown) and deck setting (ban
 * widget, deck change checking); each switch hides the animated elements, moves the deck batch
 * camera and rebuilds the buttons in SetWindow after a delay. Most calls go through Unity
 * SendMessage by method name, so renaming a handler breaks any caller that names it as a string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class NewStarDuelWindow : MonoBehaviour
{
	public GameObject _objectDeckBatchManager;
	public GameObject _objectPopularCharWindow;
	public GameObject _objectWeekRewardEffect;
	public GameObject _objectRewardWindow;
	public GameObject _objectBanCharListWindow;
	public GameObject _objectDeckSettingTitle;
	public GameObject _objectDeckSettingButton;
	public GameObject _objectBanCharWidget;
	public GameObject _objectBanCharButton;
	public GameObject _objectCharSelectInfo;
	public GameObject _objectLargeTalkWindow;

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
	/// Elements that all take SetHide and SetShow(0f); HideProcess hides every one before a layout
	/// change and SetWindow shows every one again.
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
	public DeckBatchCamMoveData _camModeData;

	/// <summary>
	/// Which layout the window is in; DMWT_NONE is set only when OnClose closes the window.
	/// </summary>
	private enum DuelModeWindowStateType
	{
		DMWT_NONE,
		DMWT_MAIN,
		DMWT_SETTING,
	}

	/// <summary>
	/// Records which prompt is open, so that the shared OnMsgOk handler knows whether the player
	/// confirmed going back to main or buying duel swords.
	/// </summary>
	private enum DuelModeWindowMessageType
	{
		DMWMT_NONE,
		DMWMT_DECKSETTING,
		DMWMT_BUY_DUELSWORD_CHARGE,
	}

	private GameObject _objectTierEffect;
	private GameObject _objectNewbieWindow;
	private GameObject _objectCurrency;
	private GameObject _objectDuelTierIcon;
	private Transform _transfromDeckSettingButton;
	private Transform _transformTutorialButton;
	/// <summary>
	/// The Vector3.one starting values are replaced in Awake by the buttons' real positions, which
	/// CheckButtonState and OnClickDeckSetting restore.
	/// </summary>
	private Vector3 _deckSettingButtonPos = Vector3.one;
	private Vector3 _tutorialButtonPos = Vector3.one;
	/// <summary>
	/// Filled only through the SetWeekRewardGoodsList message and read by OnCompleteWeekReward.
	/// </summary>
	private List<RandomGoodsBasic> _weekRewardList;
	private GameObject _objectTopRankingWindow;
	private string _stringTopRankingWindow = "TopRankingWindow - Modal";
	private bool _isNewSeason;
	/// <summary>
	/// Set by IsDuelSwordAbleBattle when the player is short of swords; OnMsgOk buys this item and
	/// OnBuyFailed reads its cost type.
	/// </summary>
	private GoodsDataBasic _newStarDuelSwordGoodsBasic;
	private DuelModeWindowStateType _windowState;
	private DuelModeWindowMessageType _windowMessageType;
	/// <summary>
	/// Start button state worked out in CheckButtonState or pushed in by SetDuelModeState;
	/// OnClickBattleStart reads it to ignore clicks during the entry time limit.
	/// </summary>
	private DuelBattleStartButtonState _duelModeState;
	/// <summary>
	/// History tab to reselect; reset to 0 on each enable and updated by the CurrentSelectIndex
	/// message.
	/// </summary>
	private int _currentHistroyWindowTabIndex;

	void Awake()
	{
		// The currency button is built once per component life and fixed to duel swords, so
		// SetWindow only has to toggle it and link it to the shop.
		_objectCurrency = Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform _transformCurrency = _objectCurrency.transform;
		_transformCurrency.parent = _transCurrencyParent;
		_transformCurrency.localScale = Vector3.one;
		_transformCurrency.localPosition = Vector3.zero;
		_objectCurrency.SetActive(true);
		_objectCurrency.SendMessage("SetCurrencyElementType", GameUtil.ParseInt((int)ElementType.ET_DUEL_SWORD));

		// The tier icon starts hidden; ShowTierIcon or the ranking callback shows it through
		// SetTierIcon.
		_objectDuelTierIcon = Instantiate(Resources.Load("Prefabs/Icon/DuelTierIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform _transformTierIcon = _objectDuelTierIcon.transform;
		_transformTierIcon.parent = _transParent;
		_transformTierIcon.localScale = Vector3.one;
		_transformTierIcon.localPosition = _tierIconPos;
		_objectDuelTierIcon.SetActive(false);

		// Positions are cached here because CheckButtonState moves these two buttons away when the
		// deck is empty and has to put them back later.
		_transfromDeckSettingButton = _objectDeckSettingButton.transform;
		_transformTutorialButton = _objectTutorialButton.transform;
		_deckSettingButtonPos = _transfromDeckSettingButton.localPosition;
		_tutorialButtonPos = _transformTutorialButton.localPosition;

	}

	void OnEnable()
	{
		// Each enable starts with a ban list request; the rest of the setup waits for its
		// callback, CheckStory.
		NewStarDuelManager.CheckBanList(new WebRequestBasic.RequestCompleteDelegate(CheckStory));
	}

	void CheckStory()
	{
		GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeNewStarDuelMain);
		// The last briefing talk code seen is stored per user index, so each account sees each
		// briefing once.
		int _prevStory = PlayerPrefs.GetInt("_newStarDuelStory_" + UserDataManager.UserData.GetUserIndex());
		int _currentGroupCode = NewStarDuelData.GetData()._briefingNpcTalkCode;

		if (_prevStory != _currentGroupCode)
		{
			// The key is saved as soon as the story is shown, not when it ends, so an interrupted
			// story is not replayed; when no story data exists the key is not saved and the check
			// runs again on the next enable.
			_prevStory = _currentGroupCode;
			StoryDataBasic _storyDataBasic = StoryData.GetStoryDataBasicByCode(_prevStory);
			if (_storyDataBasic == null)
			{
				EnableProcess();
				return;
			}

			_objectLargeTalkWindow.SetActive(true);
			// The talk window gets this object and the name EnableProcess as the step to continue
			// with once the talk is done.
			_objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue(_storyDataBasic.GetStartTalkList(), gameObject, "EnableProcess", true, false));
			PlayerPrefs.SetInt("_newStarDuelStory_" + UserDataManager.UserData.GetUserIndex(), _prevStory);
			PlayerPrefs.Save();
		}
		else
		{
			EnableProcess();
		}
	}
	void EnableProcess()
	{
		// Clears any pending prompt and repeat mode, puts the battle manager into main batch mode
		// with the duel map, then hides every control until the server data arrives.
		_windowMessageType = DuelModeWindowMessageType.DMWMT_NONE;

		BattleRepeatManager.SetBattleRepeat(false);
		BattlePlayManager.SetBackgroundMapIndex(NewStarDuelData.GetData()._newStarDuelBattleMapIndex);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH, true);
		_windowState = DuelModeWindowStateType.DMWT_MAIN;

		BattlePlayManager.SetPlayDataByNewStarDuelDeckSetting();

		// The deck batch manager must be active before it receives messages; SetEventTrigger sends
		// its callbacks, such as OnCompleteBatchCreatePlayData, back to this object.
		_objectDeckBatchManager.SetActive(true);
		_objectDeckBatchManager.SendMessage("SetEventTrigger", gameObject);
		_objectDeckBatchManager.SendMessage("SetBattleMap", (int)VersusModeMapType.VMMT_DLC_01);

		_objectMainButton.SetActive(false);
		_objectDeckSettingTitle.SetActive(false);
		_objectDeckSettingButton.SetActive(false);
		_objectBanCharWidget.SetActive(false);
		_objectCharSelectInfo.SetActive(false);
		_objectShopButton.SetActive(false);
		_objectTopRankingButton.SetActive(false);
		_objectPopularCharButton.SetActive(false);
		_objectRewardWindowButton.SetActive(false);
		_objectBattleStartButton.SetActive(false);
		_objectRepeatButton.SetActive(false);
		_objectDuelTierIcon.SetActive(false);

		if (_objectNewbieWindow != null)
		{
			_objectNewbieWindow.SetActive(false);
		}

		HideProcess();

		_currentHistroyWindowTabIndex = 0;

		// Two separate requests: owner data leads on to OnCompleteDuelDataRequest, which fades in
		// the window, and history leads to UpdateHistoryWindow.
		WebServerModule.instance.Request(new OwnerNewStarDuelDataRequest(OnCompleteDuelDataRequest));
		WebServerModule.instance.Request(new NewStarDuelHistoryRequest(NewStarDuelHistoryManager.GetLastIndex(), UpdateHistoryWindow));
	}

	void CurrentSelectIndex(int _index)
	{
		_currentHistroyWindowTabIndex = _index;
	}

	void UpdateHistoryWindow()
	{
		// The history manager may adjust the stored tab index, and the result is sent to the tab
		// window as a fixed selection.
		_currentHistroyWindowTabIndex = NewStarDuelHistoryManager.GUIGetHistoryTabIndex(_currentHistroyWindowTabIndex);
		_objectDuelHistory.SetActive(true);
		_objectDuelHistoryTabWindow.SendMessage("OnFixedSelect", _currentHistroyWindowTabIndex);
	}

	void OnDisable()
	{
		// While this returns true, the window is disabled without stopping the deck batch or
		// restoring lobby music and buttons.
		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}

		if (_objectDeckBatchManager)
		{
			_objectDeckBatchManager.SetActive(false);
		}

		GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
		BattleRepeatManager.SetBattleRepeat(false);
		BackButtonManager.SetBattleReadyExtendWindowButtonBlock(false);
	}

	/// <summary>
	/// Back button handling has three levels: in deck setting it goes back to main (which may
	/// prompt about unsaved deck changes); a visible tier effect gets the click; otherwise the
	/// camera is reset and the window closes.
	/// </summary>
	void OnClose()
	{
		if (_windowState == DuelModeWindowStateType.DMWT_SETTING)
		{
			OnClickDuelMain();
		}
		else if (_objectTierEffect != null && _objectTierEffect.activeInHierarchy == true)
		{
			_objectTierEffect.SendMessage("OnClick");
		}
		else
		{
			_windowState = DuelModeWindowStateType.DMWT_NONE;
			_objectDeckBatchManager.SendMessage("SetDirectCamPos", Vector3.zero);

			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Built lazily, only once an empty deck is found, and parented to this window; it stays
	/// inactive until CheckButtonState shows it.
	/// </summary>
	void CreateDuelNewbieWindow()
	{
		if (_objectNewbieWindow == null)
		{
			_objectNewbieWindow = Instantiate(Resources.Load("Prefabs/NewStarDuelGUI/NewStarDuelNewbieWindow", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _tempTransform = _objectNewbieWindow.transform;
			_tempTransform.parent = transform;
			_tempTransform.localScale = Vector3.one;
			_tempTransform.localPosition = Vector3.zero;
			_objectNewbieWindow.SetActive(false);
		}
	}

	/// <summary>
	/// Works out the start button state. Later checks override earlier ones, so the order sets
	/// priority: an empty deck gives DBSBS_EMPTY_DECK, a closed week replaces it with
	/// DBSBS_BREAK_TIME, and a pending restart time wins over both. For example, an empty deck
	/// during break time with GetRestartableSec() at 12 ends as DBSBS_ENTRY_TIMELIMIT.
	/// </summary>
	void CheckButtonState()
	{

		BattlePlayData _checkPlayData = BattlePlayManager.GetOwnerPlayData();
		if (_checkPlayData.GetDeckCharDataCount(true) == 0)
		{
			_duelModeState = DuelBattleStartButtonState.DBSBS_EMPTY_DECK;
			CreateDuelNewbieWindow();
			if (_objectNewbieWindow != null)
			{
				_objectNewbieWindow.SetActive(true);
				_objectNewbieWindow.SendMessage("SetEventTrigger", gameObject);
				_objectNewbieWindow.SendMessage("SetShow");
			}

			// With an empty deck the deck setting and tutorial buttons stay active but are moved
			// to y = 10000; the other branch puts back the positions cached in Awake.
			_transfromDeckSettingButton.localPosition = new Vector3(0f, 10000f, 0f);
			_transformTutorialButton.localPosition = new Vector3(0f, 10000f, 0f);
		}
		else
		{
			_duelModeState = DuelBattleStartButtonState.NONE;
			if (_objectNewbieWindow != null && _objectNewbieWindow.activeInHierarchy == true)
			{
				_objectNewbieWindow.SendMessage("SetHide");
			}

			_transfromDeckSettingButton.localPosition = _deckSettingButtonPos;
			_transformTutorialButton.localPosition = _tutorialButtonPos;
		}

		if (GlobalDateManager.GetNewStarDuelWeekState() == (int)NewStarDuelSwitchType.A_CLOSE)
		{
			_duelModeState = DuelBattleStartButtonState.DBSBS_BREAK_TIME;
		}

		if (NewStarDuelManager.GetRestartableSec() > 0f)
		{
			_duelModeState = DuelBattleStartButtonState.DBSBS_ENTRY_TIMELIMIT;
		}

		// The button is sent messages only while active, which is why SetWindow activates it
		// before calling this method.
		if (_objectBattleStartButton.activeInHierarchy == true)
		{
			_objectBattleStartButton.SendMessage("ObjectTriger", gameObject);
			_objectBattleStartButton.SendMessage("SetButton", _duelModeState);
		}

		int _newStarDuelWeekEndSeconds = GlobalDateManager.GetNewStarDuelWeekRemainSeconds();
		// Started by name so the string StopCoroutine can end an earlier countdown first;
		// otherwise two countdowns would write the same label.
		StopCoroutine("RamainTimeProcess");
		StartCoroutine("RamainTimeProcess", _newStarDuelWeekEndSeconds);
	}

	void SetDuelModeState(DuelBattleStartButtonState _state)
	{
		_duelModeState = _state;
	}

	public void OnClickBattleStart()
	{
		// While the entry time limit is shown and the battle manager reports a restart is
		// possible, clicks are ignored.
		if (_duelModeState == DuelBattleStartButtonState.DBSBS_ENTRY_TIMELIMIT &&
			BattlePlayManager.IsDuelRestartable() == true)
		{
			return;
		}

		if (IsBattleModeTypeCheck() == true)
		{
			WebServerModule.instance.Request(new OwnerNewStarDuelStartRequest(gameObject, OnCompleteBattleStart));
		}
		else
		{
			// A failed check is broadcast as OnFailBattleStart to the components on this same
			// object.
			OnBattleStartException();
		}
	}

	/// <summary>
	/// Runs the client-side checks in order and stops at the first failure: match sync delay, duel
	/// swords, closed week, inventory space, missing play data, a character over the group limit,
	/// too many uses of the counted group, and banned characters. Some checks show their own
	/// message box; the sword check may open a purchase prompt.
	/// </summary>
	bool IsBattleModeTypeCheck()
	{

		if (NewStarDuelManager.IsMatchSyncDelay() == true)
		{
			return false;
		}

		if (IsDuelSwordAbleBattle(NewStarDuelData.GetData()._newStarDuelSwordPoint) == false)
		{
			return false;
		}

		if (GlobalDateManager.GetNewStarDuelWeekState() == (int)NewStarDuelSwitchType.A_CLOSE)
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2356), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}

			return false;
		}

		if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven())
		{
			return false;
		}

		BattlePlayData _battlePlayData = BattlePlayManager.GetOwnerPlayData();
		if (_battlePlayData == null)
		{
			return false;
		}

		if (_battlePlayData.CheckExcessGroupCode(NewStarDuelData.GetData()._charLimitGroupCode) == true)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2846), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}

			return false;
		}

		// A count equal to the maximum passes; only a larger count fails. For example, with a
		// maximum of 2 a deck with 3 uses fails and the message shows 3 in place of "@".
		int _groupCodeCount = _battlePlayData.GetGroupCodeUseCount(NewStarDuelData.GetData()._charLimitCountGroupCode);
		if (_groupCodeCount > NewStarDuelData.GetData()._charLimitCountGroupCodeMaxUse)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2847).Replace("@", _groupCodeCount.ToString()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}

			return false;
		}

		List<BattleCharData> _battleCharDataList = _battlePlayData.GetBattleCharDataList();

		if (_battleCharDataList != null)
		{
			for (int i = 0, iCount = _battleCharDataList.Count; i < iCount; i++)
			{
				// Empty slots have no character and are skipped, so only placed characters are
				// checked against the ban list.
				if (_battleCharDataList[i].GetChar() == null)
				{
					continue;
				}

				if (NewStarDuelManager.CheckBanChar(_battleCharDataList[i].GetChar().GetUniqueCode()))
				{
					StartFailBanCharUse();
					return false;
				}
			}

		}

		return true;
	}

	void OnBattleStartException()
	{
		gameObject.SendMessage("OnFailBattleStart");
	}

	/// <summary>
	/// Returns true only when the player holds at least _needDuelSword swords. When short, it shows
	/// a message if no sword item is for sale; otherwise it opens a currency prompt and marks the
	/// message type so that OnMsgOk buys the item.
	/// </summary>
	bool IsDuelSwordAbleBattle(int _needDuelSword)
	{
		if (UserDataManager.UserData.GetNewStarDuelSword() < _needDuelSword)
		{
			_newStarDuelSwordGoodsBasic = ShopGoodsData.GetNewStarDuelSwordGoodsDataBasic();

			if (_newStarDuelSwordGoodsBasic == null)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2851), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}

				return false;
			}

			string _msg = LocalTextData.GetLocalText(2850);
			// _buyType is narrowed to a byte before the cast to ElementType; the same conversion
			// is used in OnMsgOk and OnBuyFailed.
			ElementType _currencyType = (ElementType)(byte)_newStarDuelSwordGoodsBasic._buyType;
			int _currencyCode = _newStarDuelSwordGoodsBasic._buyCode;
			int _currencyCount = _newStarDuelSwordGoodsBasic._buyCount;

			_windowMessageType = DuelModeWindowMessageType.DMWMT_BUY_DUELSWORD_CHARGE;
			// "$" becomes the cost (currency name and count) and "@" becomes the number of swords
			// received, taken from the maximum sword count.
			_msg = _msg.Replace("$", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(_newStarDuelSwordGoodsBasic._buyType), _currencyCount.ToString()));
			_msg = _msg.Replace("@", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB((int)ElementType.ET_DUEL_SWORD), NewStarDuelData.GetData()._maxNewStarDuelSword));

			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(_msg, _currencyType, _currencyCode, _currencyCount, gameObject, 2166, 1693));
			}

			return false;
		}

		return true;
	}

	void OnCompleteBattleStart()
	{
		if (BattleRepeatManager.IsBattleRepeat() == true)
		{
			gameObject.SendMessage("OnCompleteBattleRepeatStart");
		}

		// After the server accepts the start, the battle manager is reset and rebuilt in play mode
		// before the scene fade; the scene load starts only once the fade-in ends.
		BattlePlayManager.Initialize();
		BattlePlayManager.SetBackgroundMapIndex(NewStarDuelData.GetData()._newStarDuelBattleMapIndex);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY, true);
		BattlePlayManager.SetPlayDataByNewStarDuel();
		BattlePlayManager.StartBattle();

		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}

	void LoadBattleViewScene()
	{
		GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
		LoadingManager.LoadLevelAsync((int)LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}

	public void OnClickTopRank()
	{
		// Clears cached ranking season data before asking for the list again.
		ModeTopRankingManager.ClearTargetSeasonInfo(1, NewStarDuelManager.GetSeason());

		// Two list requests with arguments 0 and 250; only the second has a callback, and that
		// callback opens the ranking window.
		WebServerModule.instance.Request(new NewStarDuelRankingListRequest(0, null));
		WebServerModule.instance.Request(new NewStarDuelRankingListRequest(250, OnCompleteNewStarDuelRankingListRequest));
	}

	void OnCompleteNewStarDuelRankingListRequest()
	{
		SetTierIcon();

		// The modal is looked up by name once and kept; if the lookup returns null it is tried
		// again on the next call.
		if (_objectTopRankingWindow == null)
		{
			_objectTopRankingWindow = FindObjectManager.instance.GetObject(_stringTopRankingWindow);
		}

		if (_objectTopRankingWindow != null)
		{
			_objectTopRankingWindow.SetActive(true);
			_objectTopRankingWindow.SendMessage("OpenTopRankingWindow", TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL);
		}

	}

	public void OnClickPopularChar()
	{
		_objectPopularCharWindow.SetActive(true);
		_objectPopularCharWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt((int)PopularCharBattleType.PCBT_NEW_DUEL));
	}

	public void OnClickWeekReward()
	{
		_objectRewardWindow.SetActive(true);
		_objectRewardWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt((int)NewStarDuelRewardWindow.NewStarDuelRewardViewType.NDRWT_SESAON_REWARD));
	}

	/// <summary>
	/// Owner data is refreshed without a callback; the history request's callback refreshes the
	/// tier icon, season state and history window together.
	/// </summary>
	public void OnClickRefresh()
	{
		NewStarDuelHistoryManager.CheckUILastUpdateIndex();
		WebServerModule.instance.Request(new OwnerNewStarDuelDataRequest(null));
		WebServerModule.instance.Request(new NewStarDuelHistoryRequest(NewStarDuelHistoryManager.GetLastIndex(), OnRefreshComplete));
	}

	void OnRefreshComplete()
	{
		SetTierIcon();
		CheckDuelModeState();
		UpdateHistoryWindow();
	}

	/// <summary>
	/// A WeekRewardAcquire of 0 counts as a new season and asks for the week reward, whose list
	/// arrives through SetWeekRewardGoodsList; DuelNewSeasonCheck is not run from this method on
	/// that path.
	/// </summary>
	void CheckDuelModeState()
	{
		_isNewSeason = NewStarDuelManager.IsNewSeason();

		if (NewStarDuelManager.UserInfo.WeekRewardAcquire == 0)
		{
			_isNewSeason = true;
			WebServerModule.instance.Request(new OwnerNewStarDuelWeekRankingRewardRequest(gameObject, OnCompleteWeekReward));
		}
		else
		{
			DuelNewSeasonCheck();
		}
	}

	void SetWeekRewardGoodsList(List<RandomGoodsBasic> _goodsList)
	{
		_weekRewardList = _goodsList;
	}

	void OnCompleteWeekReward()
	{
		// The reward effect opens only when the reward list has at least one item; a null or empty
		// list shows nothing.
		if (_weekRewardList != null && _weekRewardList.Count > 0)
		{
			_objectWeekRewardEffect.SetActive(true);
			_objectWeekRewardEffect.SendMessage("SetEventTrigger", gameObject);
			_objectWeekRewardEffect.SendMessage("SetWeekResult", _weekRewardList);
		}
	}

	public void OnClickBanCharList()
	{
		_objectBanCharListWindow.SetActive(true);
		_objectBanCharListWindow.SendMessage("SetData");
	}

	/// <summary>
	/// Switching to deck setting: the back button block is lifted, state is set first, the tutorial
	/// button is put back in case CheckButtonState moved it, the camera moves, and SetWindow builds
	/// the settings layout after 0.6 seconds.
	/// </summary>
	public void OnClickDeckSetting()
	{
		if (_windowState == DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}

		BackButtonManager.SetBattleReadyExtendWindowButtonBlock(false);

		gameObject.SendMessage("HideMainfo");
		_windowState = DuelModeWindowStateType.DMWT_SETTING;

		_transformTutorialButton.localPosition = _tutorialButtonPos;
		_objectDuelTierIcon.SetActive(false);

		HideProcess();

		_objectDeckBatchManager.SendMessage("MoveDeckSetting", _camModeData);
		StartCoroutine("DelaySetWindow", 0.6f);
	}

	public void OnClickDuelMain()
	{
		// Unsaved deck changes open a yes/no prompt; Yes is handled in OnMsgOk, and OnMsgX does
		// nothing, so No leaves the window in deck setting.
		if (CharDeckManager.IsDeckChange())
		{
			if (FindObjectManager.instance != null)
			{
				_windowMessageType = DuelModeWindowMessageType.DMWMT_DECKSETTING;
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2326), this.gameObject, MsgBoxType.MSG_YESNO, 0f, (int)MsgButtonTextType.MBTD_YES, (int)MsgButtonTextType.MBTD_NO));
			}

			return;
		}

		ChangeDuelMain();
	}

	/// <summary>
	/// Does nothing if already in main. Otherwise it stops deck change checks and asks the deck
	/// batch window to hide; the camera move and layout rebuild happen afterwards in
	/// OnCompleteHideProcess.
	/// </summary>
	void ChangeDuelMain()
	{
		if (_windowState == DuelModeWindowStateType.DMWT_MAIN)
		{
			return;
		}
		
		BackButtonManager.SetBattleReadyExtendWindowButtonBlock(true);

		gameObject.SendMessage("HideMainfo");
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH, true);
		_windowState = DuelModeWindowStateType.DMWT_MAIN;

		HideProcess();

		_objectDeckBatchManager.SendMessage("StopDeckChangeCheckProcess");
		_objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "LeaveDeckBatchToHide");
	}
	/// <summary>
	/// Second half of the return to main: the camera moves back and SetWindow runs after 0.2
	/// seconds.
	/// </summary>
	void OnCompleteHideProcess()
	{
		_objectDeckBatchManager.SendMessage("MoveNormal", _camModeData);
		StartCoroutine("DelaySetWindow", 0.2f);
	}

	/// <summary>
	/// Puts the tilemap, camera and tiles straight into the main layout positions from the
	/// inspector, with no camera move.
	/// </summary>
	void OnCompleteBatchCreatePlayData()
	{
		_objectDeckBatchManager.SendMessage("SetTilemapTransform", GameUtil.ParseInt((int)VersusModeMapType.VMMT_DLC_01));
		_objectDeckBatchManager.SendMessage("SetDirectCamPos", _cameraMainPos);
		_objectDeckBatchManager.SendMessage("SetDirectTilePos", _tileMainPos);
	}

	/// <summary>
	/// Once owner data arrives, the window fades in, the season and week reward state is checked,
	/// and any tier change not yet committed is committed.
	/// </summary>
	void OnCompleteDuelDataRequest()
	{
		gameObject.SendMessage("HideMainfo");
	
		StartCoroutine("DelayStart");
		CheckDuelModeState();

		if (NewStarDuelManager.IsDuelTierChange())
		{
			NewStarDuelManager.CommitTierIndex();
		}
	}

	IEnumerator DelayStart()
	{
		// Waits one frame before the fade-out starts.
		yield return null;
		BlackScene.instance.SetFadeOut(OnCompleteFadeOut, 0.3f);
	}

	void OnCompleteFadeOut()
	{
		SetWindow();
	}

	/// <summary>
	/// Rebuilds the controls for the current state. Main shows the battle, shop, ranking, reward
	/// and repeat buttons, refreshes the start button state and shows the tier icon after 0.3
	/// seconds. Deck setting stops the countdown, switches the battle mode, shows the ban widget
	/// and starts deck change checking. In DMWT_NONE neither branch runs, but the shared steps
	/// below still do.
	/// </summary>
	void SetWindow()
	{
		if (_windowState == DuelModeWindowStateType.DMWT_MAIN)
		{
			_objectMainButton.SetActive(false);
			_objectDeckSettingTitle.SetActive(false);
			_objectDeckSettingButton.SetActive(true);
			_objectBanCharWidget.SetActive(false);
			_objectCharSelectInfo.SetActive(false);
			_objectShopButton.SetActive(true);
			_objectTopRankingButton.SetActive(true);
			_objectPopularCharButton.SetActive(true);
			_objectRewardWindowButton.SetActive(true);
			_objectBattleStartButton.SetActive(true);
			// Must follow activation of the battle start button, because CheckButtonState only
			// messages that button while it is active.
			CheckButtonState();

			_objectRepeatButton.SetActive(true);
			_objectTutorialButton.SetActive(true);

			_objectTutorialButton.SendMessage("SetGroupNumber", GameUtil.ParseInt((int)TutorialManager.TutorialGroupType.TGT_DUEL_MODE_MAIN));
			_objectCurrency.SetActive(true);
			_objectCurrency.SendMessage("SetCurrencyShopLink");

			if (_objectDuelHistory.activeInHierarchy == true)
			{
				_objectDuelHistory.SendMessage("SetShow", 0f);
			}

			StartCoroutine("ShowTierIcon", 0.3f);

			_objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "SetDuelModeMainGridInit");
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeNewStarDuelMain);
		}
		else if (_windowState == DuelModeWindowStateType.DMWT_SETTING)
		{
			StopCoroutine("RamainTimeProcess");

			BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_DECKSETTING, true);
			_objectMainButton.SetActive(true);
			_objectDeckSettingTitle.SetActive(true);
			_objectDeckSettingButton.SetActive(false);
			_objectCharSelectInfo.SetActive(false);
			_objectShopButton.SetActive(false);
			_objectTopRankingButton.SetActive(false);
			_objectPopularCharButton.SetActive(false);
			_objectRewardWindowButton.SetActive(false);
			_objectBattleStartButton.SetActive(false);
			_objectRepeatButton.SetActive(false);
			_objectTutorialButton.SetActive(true);
			_objectTutorialButton.SendMessage("SetGroupNumber", GameUtil.ParseInt((int)TutorialManager.TutorialGroupType.TGT_DUEL_MODE_DECKSETTING));
			_objectBanCharWidget.SetActive(true);
			_objectBanCharWidget.SendMessage("SetData");
			_objectCurrency.SetActive(false);

			if (_objectDuelHistory.activeInHierarchy == true)
			{
				_objectDuelHistory.SendMessage("SetHide");
			}
			_objectDeckBatchManager.SendMessage("StartDeckChangeCheckProcess");
			_objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "SetBattleReadyStart");
			_objectDeckBatchManager.SendMessage("SetDeckBatchType", (int)DeckBatchType.DBT_NEWSTAR_DUEL);
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeNewStarDuelDeckSetting);
		}

		// Runs in every state and undoes HideProcess.
		for (int i = 0, iCount = _objectTransfom.Length; i < iCount; i++)
		{
			_objectTransfom[i].SendMessage("SetShow", 0f);
		}

		if (_windowState == DuelModeWindowStateType.DMWT_MAIN)
		{
			gameObject.SendMessage("ChangeBackgroundType", BackgroundType.BG_NEWSTAR_DUEL_MODE_MAIN);
		}
		else
		{
			gameObject.SendMessage("ChangeBackgroundType", BackgroundType.BG_NEWSTAR_DUEL_DECK_SETTING);
		}
	}

	public void OnBattleRepeat()
	{
		// While repeat is locked, the message names the campaign stage that unlocks it as
		// chapter-stage, for example "3-5", with the season text in place of "$".
		if (GameDefaultData.IsAbleBattleRepeat() == false)
		{
			string _text = LocalTextData.GetLocalText(2299);

			CampaignModeBattleBasic _basic = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(GameDefaultData.Data._battleRepeatOpenCampaignStage, false);
			int _chapter = _basic._chapterIndex;
			int _stage = CampaignModeData.Data(0).GetChapterStageNumberByNumber(GameDefaultData.Data._battleRepeatOpenCampaignStage);

			string _comment = LocalTextData.GetLocalText(1495);
			string _strStage = string.Format("{0}-{1}", _chapter, _stage);
			_comment = _comment.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
			_comment = _comment.Replace("@", _strStage);

			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(_text + LocalTextData.GetLocalText((int)GameGlobalWordType.GWT_LINEFEED) + " " + _comment, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else
		{
			// Toggles repeat; a message is shown only when it is turned on.
			BattleRepeatManager.SetBattleRepeat(!BattleRepeatManager.IsBattleRepeat());

			if (BattleRepeatManager.IsBattleRepeat())
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2375), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
		}
	}

	void HideProcess()
	{
		for (int i = 0, iCount = _objectTransfom.Length; i < iCount; i++)
		{
			_objectTransfom[i].SendMessage("SetHide");
		}
	}

	IEnumerator DelaySetWindow(float _sec)
	{
		yield return new WaitForSeconds(_sec);
		SetWindow();
	}

	void OnMsgOk()
	{
		// Yes on the deck change prompt rebuilds the owner play data from the stored duel deck
		// setting, compares it with the deck, refreshes the batch view, and then returns to main.
		if (_windowMessageType == DuelModeWindowMessageType.DMWMT_DECKSETTING)
		{
			BattlePlayManager.SetPlayDataByNewStarDuelDeckSetting();
			CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetNewStarDuelDeck(), BattlePlayManager.GetOwnerPlayData());
			_objectDeckBatchManager.SendMessage("SetPlayData");
			ChangeDuelMain();
		}
		else if (_windowMessageType == DuelModeWindowMessageType.DMWMT_BUY_DUELSWORD_CHARGE)
		{
			//재료가 부족하면 이동
			if (UserDataManager.UserData.GetCurrencyCountByElementType(_newStarDuelSwordGoodsBasic._buyType) < _newStarDuelSwordGoodsBasic._buyCount)
			{
				// STT_AP is only the starting value: every path that reaches the shop prompt has
				// set gold or jewelry, and any other cost type shows an error box and returns.
				ShopTabType _shopTabtype = ShopTabType.STT_AP;

				switch ((ElementType)(byte)_newStarDuelSwordGoodsBasic._buyType)
				{
					case ElementType.ET_GOLD:
						_shopTabtype = ShopTabType.STY_GOLD;
						break;
					case ElementType.ET_JEWELRY:
						_shopTabtype = ShopTabType.STY_JEWELRY;
						break;
					default:
						if (FindObjectManager.instance)
						{
							FindObjectManager.instance.SetMessageBox(new MessageBoxData("상점 이동 잘못된 접근 : " + ((ElementType)(byte)_newStarDuelSwordGoodsBasic._buyType).ToString(), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						}
						return;
				}

				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(_shopTabtype, false));
				}

				return;
			}

			// Enough currency: the sword item is bought straight away, and OnCompleteByDuelSwoard
			// refreshes the start button afterwards.
			PurchaseManager.Instance.OnRequest(new ShopRequestData(0, ShopType.ST_NORMAL, _newStarDuelSwordGoodsBasic, null, OnCompleteByDuelSwoard, null, null, 0u));
		}
	}

	void OnCompleteByDuelSwoard()
	{
		// Rechecks the start state now that the sword count has changed; this also restarts the
		// countdown.
		CheckButtonState();
		gameObject.SendMessage("UpdateAPRecharge");
	}

	/// <summary>
	/// Purchase failure message: a resource cost shows the resource name with local text 237, the
	/// five listed currencies show their lack message, and any other cost type shows nothing.
	/// </summary>
	void OnBuyFailed()
	{
		if (_newStarDuelSwordGoodsBasic == null)
		{
			return;
		}

		switch ((ElementType)(byte)_newStarDuelSwordGoodsBasic._buyType)
		{
			case ElementType.ET_RESOURCES:
				ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(_newStarDuelSwordGoodsBasic._buyCode);

				if (_basic != null)
				{
					if (FindObjectManager.instance != null)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(_basic._nameNoneBB + LocalTextData.GetLocalText(237), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				break;

			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_MEDAL:
			case ElementType.ET_HONORPOINT:
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_newStarDuelSwordGoodsBasic._buyType), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				break;
		}
	}

	void OnMsgX()
	{

	}

	IEnumerator ShowTierIcon(float _delay)
	{
		// A delay of 0 or less skips the wait, so the icon updates in the same frame.
		if (_delay > 0f)
		{
			yield return new WaitForSeconds(_delay);
		}

		SetTierIcon();
	}

	/// <summary>
	/// Shows rank, rating and points to the next tier. The remainder is the previous table entry's
	/// _tierRating minus the current rating; for example 1500 - 1320 = 180. When no entry exists at
	/// index - 1 the remainder stays 0.
	/// </summary>
	void SetTierIcon()
	{
		int _tier = NewStarDuelManager.UserInfo.DuelRank;
		int _point = NewStarDuelManager.UserInfo.DuelRating;
		int _remainPoint = 0;

		NewStarDuelTierBasic _basic = NewStarDuelData.GetTierBasic(_tier, _point);
		NewStarDuelTierBasic _preBasic = NewStarDuelData.GetTierBasicByIndex(_basic._index - 1);

		if (_preBasic != null)
		{
			_remainPoint = _preBasic._tierRating - _point;
		}

		_objectDuelTierIcon.SetActive(true);
		_objectDuelTierIcon.SendMessage("SetPivot", DuelTierIcon.DuelTierPivot.DTP_Center);
		_objectDuelTierIcon.SendMessage("SetNewStarDuelTierBasic", _basic);
		_objectDuelTierIcon.SendMessage("SetTierName", _basic._tierName);
		_objectDuelTierIcon.SendMessage("SetDuelRanking", _tier);
		_objectDuelTierIcon.SendMessage("SetCurrentPoint", _point);
		_objectDuelTierIcon.SendMessage("SetRemainPoint", _remainPoint);
	}

	void DuelNewSeasonCheck()
	{
		// A new season gets a sound and a message with the current tier name; otherwise a tier
		// change plays the tier effect, which is built once under _effectParent and reused.
		if (_isNewSeason)
		{
			if (FindObjectManager.instance)
			{
				NewStarDuelTierBasic _basic = NewStarDuelManager.GetCurrentDuelTierBasic();
				if (_basic != null)
				{
					SoundManager.instance.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._duelWeekChange);
					string _msg = LocalTextData.GetLocalText(2329);
					_msg = _msg.Replace("@", _basic._tierName);
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msg, null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
		}
		else
		{
			if (NewStarDuelManager.IsDuelTierChange())
			{
				if (_objectTierEffect == null)
				{
					_objectTierEffect = Instantiate(Resources.Load("Prefabs/Effect/DuelTier_eff")) as GameObject;
					Transform _transform = _objectTierEffect.transform;
					_transform.parent = _effectParent;
					_transform.localPosition = Vector3.zero;
					_transform.localScale = new Vector3(1f, 1f, 1f);
				}

				_objectTierEffect.SetActive(true);
				_objectTierEffect.SendMessage("SetNewStarDuelTierEffect", NewStarDuelManager.GetPrevDuelTierIndex());
			}
		}

		// The tier index is committed on every path, including a new season.
		NewStarDuelManager.CommitTierIndex();
	}

	void OnCharChangeEnter()
	{
		// Each character and ban widget handler below acts only in deck setting, so messages that
		// arrive in main leave the layout unchanged.
		if (_windowState != DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}

		// While a character is being changed, the selection info replaces the ban widget;
		// OnCharChangeExit swaps them back and reloads the widget data.
		_objectBanCharWidget.SetActive(false);
		_objectCharSelectInfo.SetActive(true);
	}

	void OnCharChangeExit()
	{
		if (_windowState != DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}

		_objectCharSelectInfo.SetActive(false);
		_objectBanCharWidget.SetActive(true);
		_objectBanCharWidget.SendMessage("SetData");
	}

	void OnOpenBanCharWidget()
	{
		if (_windowState != DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}

		_objectBanCharWidget.SetActive(true);
		_objectBanCharWidget.SendMessage("SetData");
	}

	void OnCloseBanCharWidget()
	{
		if (_windowState != DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}

		_objectBanCharWidget.SetActive(false);
	}

	void OnOpenBanCharButton()
	{
		if (_windowState != DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}

		_objectBanCharButton.SetActive(true);
	}

	void OnCloseBanCharButton()
	{
		if (_windowState != DuelModeWindowStateType.DMWT_SETTING)
		{
			return;
		}

		_objectBanCharButton.SetActive(false);
	}

	/// <summary>
	/// Each StartFail method shows one fixed local text in a single-OK box; StartFailBanCharUse is
	/// called from the ban check in IsBattleModeTypeCheck.
	/// </summary>
	void StartFailNotEnough()
	{
		if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2851), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	void StartFailMatch()
	{
		if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2343), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	void StartFailClose()
	{
		if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2862), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	void StartFailBanCharUse()
	{
		if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2848), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	/// <summary>
	/// Counts down from the week's remaining seconds and updates the label once per second. The
	/// template (open or closed) and its gradient are chosen once at start, and "@" in the template
	/// is filled with the largest nonzero unit.
	/// </summary>
	IEnumerator RamainTimeProcess(int _seconds)
	{
		StringBuilder _sb = new StringBuilder();
		string _t = string.Empty;

		if (GlobalDateManager.GetNewStarDuelWeekState() == (int)NewStarDuelSwitchType.A_OPEN)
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
			// The builder is cleared and refilled from the template on each pass, because Replace
			// changes it in place.
			_sb.Length = 0;
			_sb.Append(_t);

			int _remainDay = GameUtil.GetRemainDay(_seconds);
			// When at least one day remains, the day count is written once and the coroutine ends,
			// so the label is not updated again until CheckButtonState starts a new countdown.
			if (_remainDay > 0)
			{
				_labelRemainTime.text = (_sb.Replace("@", string.Format("{0}{1}", _remainDay.ToString(), LocalTextData.GetLocalText(11)))).ToString();
				yield break;
			}
			else
			{
				int _remainHour = GameUtil.GetRemainHour(_seconds);
				int _remainMinute = GameUtil.GetRemainMin(_seconds);
				int _remainSeconds = GameUtil.GetRemainSec(_seconds);

				if (_remainHour > 0)
				{
					_labelRemainTime.text = (_sb.Replace("@", string.Format("{0}{1}", _remainHour.ToString(), LocalTextData.GetLocalText(10)))).ToString();
				}
				else if (_remainMinute > 0)
				{
					_labelRemainTime.text = (_sb.Replace("@", string.Format("{0}{1}", _remainMinute.ToString(), LocalTextData.GetLocalText(9)))).ToString();
				}
				else if (_remainSeconds > 0)
				{
					// Under a minute, "@" becomes local text 1418 rather than a number.
					_labelRemainTime.text = (_sb.Replace("@", LocalTextData.GetLocalText(1418))).ToString();
				}

				// At zero the label is cleared and the server date is requested again; its
				// callback, CheckButtonState, works out the new state and starts a fresh
				// countdown.
				if (_seconds == 0)
				{
					_labelRemainTime.text = string.Empty;
					WebServerModule.instance.Request(new GlobalDateRequest(CheckButtonState));
					yield break;
				}

				yield return new WaitForSeconds(1f);
			}

			// Clamped so the count never goes below zero, which keeps the zero check reachable.
			_seconds = Mathf.Max(0, _seconds - 1);
		}
	}

}
