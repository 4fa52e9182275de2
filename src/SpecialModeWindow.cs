/*
 * Drives the special mode screen, meaning the rune, event and growth modes, from whatever mode and
 * tab SpecialModeManager currently holds. SetSpecialModeWindowData starts the BGM and selects the
 * stored tab. Selecting a tab runs Init to size and fill the tab buttons, then SetModeTitle to
 * show the remaining-time label, then the background, item grid and NPC refresh. SetModeTitle
 * starts the DungeonRemainTimer coroutine, which counts down. When the count reaches zero, the
 * timer asks the server for fresh dates, and OnCompleteDateRequest rebuilds the whole window. The
 * growth charge flow runs OnGrowthChargeClick, then a currency message box, then OnMsgOk.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class SpecialModeWindow : MonoBehaviour
{
	public GameObject _objectTabWindow;
	public GameObject _objectTutorialButton;
	public GameObject[] _tabButtonList;
	public GameObject _objectRemainSecLabel;
	public GameObject _objectItemListGrid;
	/// <summary>
	/// This many units are taken off a tab's normal width to get its label width. For example, a
	/// normal tab size of 200 gives a label width of 180.
	/// </summary>
	public int _tabLabelDistance = 20;

	public GameObject _objectGrowthPlayCount;
	public GameObject _objectGrowthChargeButton;

	public GameObject _objectNpc;
	public GameObject _objectBackground;
	public GameObject _objectSpecialModeBattleStater;
	public GameObject _objectLargeTalkWindow;

	private SpecialModeBattleBasicList _specialModeBattleBasicList;
	private SpecialModeBattleBasic _selectBasic;
	/// <summary>
	/// Set by SetModeTitle and read by DungeonRemainTimer to choose between the open and the closed
	/// prefix text.
	/// </summary>
	private SpecialModeDungeonState _dungeonState;

	/// <summary>
	/// Makes sure the tab window is sorted and its fixed selection is applied only once per enable.
	/// Init sets it and OnDisable clears it.
	/// </summary>
	private bool _tabInit = false;

	private void OnDisable()
	{
		_tabInit = false;
		StopAllCoroutines();

		// The lobby BGM is played only when LoadingManager.IsNotChangeLevel() returns false.
		if (LoadingManager.IsNotChangeLevel() == false)
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
		}
	}

	private void OnApplicationPause(bool _pause)
	{
		// The countdown only subtracts its own wait intervals, so time spent paused is not
		// counted. On resume the timer is restarted from values read fresh from the date managers.
		if (_pause == false)
		{
			StopAllCoroutines();
			StartCoroutine("AfterApplicationPause");
		}
	}

	private IEnumerator AfterApplicationPause()
	{
		// Waits one frame before rebuilding the title.
		yield return null;

		SetModeTitle();
	}

	private void SetSpecialModeWindowData()
	{
		SetPlayBGM();

		SelectSpecialTabIndex(SpecialModeManager.GetCurrentTabIndex());
		BlackScene.instance.SetFadeOut(null);
	}

	private void SelectSpecialTabIndex(int _tabIndex)
	{
		// With no mode selected, nothing is stored or drawn.
		if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_NONE)
		{
			return;
		}

		SpecialModeManager.SetCurrentTabIndex(_tabIndex);
		SetTutorial();
		SetSpecialModeWindow();
	}

	private void SetTutorial()
	{
		// Any mode not listed below sends group number 0, but the button is still activated.
		int _tutorialGroupNumber = 0;

		switch (SpecialModeManager.GetCurrentModeType())
		{
			case SpecialModeType.SMT_RUNE:
				_tutorialGroupNumber = 47;
				break;

			case SpecialModeType.SMT_EVENT:
				_tutorialGroupNumber = 49;
				break;

			case SpecialModeType.SMT_GROWTH:
				_tutorialGroupNumber = 48;
				break;
		}

		_objectTutorialButton.SetActive(true);
		_objectTutorialButton.SendMessage("SetGroupNumber", _tutorialGroupNumber);
	}

	private void SetPlayBGM()
	{
		switch (SpecialModeManager.GetCurrentModeType())
		{
			case SpecialModeType.SMT_RUNE:
				{
					GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeRune);
				}
				break;

			case SpecialModeType.SMT_EVENT:
				{
					GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeEvent);
				}
				break;

			case SpecialModeType.SMT_GROWTH:
				{
					GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeGrowth);
				}
				break;
		}
	}

	private void SetSpecialModeWindow()
	{
		// Init runs before SetModeTitle and SetBackGround because SetBackGround reads the list
		// that Init loads.
		Init();

		SetModeTitle();
		SetBackGround();

		_objectItemListGrid.SetActive(true);
		_objectItemListGrid.SendMessage("SetSpecialModeWindowData");
		_objectNpc.SendMessage("SetModeTabNpc");
	}

	private void Init()
	{
		_specialModeBattleBasicList = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeManager.GetCurrentModeType());
		if (_specialModeBattleBasicList == null)
		{
			GameUtil.Log("SpecialModeWindow Init Fail _specialModeBattleBasicList null");
			return;
		}

		int _tabCount = _specialModeBattleBasicList._tabTitleListCode.Count;
		int _totalTabCount = _tabButtonList.Length;

		// Buttons with an index below the mode's tab title count are sized, titled and shown. All
		// other buttons are hidden. For example, 3 titles with 5 buttons leaves buttons 3 and 4
		// inactive.
		for (int i = 0; i < _totalTabCount; ++i)
		{
			if (i < _tabCount)
			{
				TabButton _tabButton = GameUtil.GetSafeComponent<TabButton>(_tabButtonList[i]);
				BoxCollider _tabCollider = _tabButtonList[i].GetComponent<BoxCollider>();

				UILabel _tabLabel = _tabButton._labelTitle;

				_tabButton._normalSize.x = _specialModeBattleBasicList._normalTabSize;
				_tabButton._selectSize.x = _specialModeBattleBasicList._selectTabSize;

				// The collider width follows the normal tab size so that the clickable area
				// matches the drawn tab.
				_tabCollider.size = new Vector3(_specialModeBattleBasicList._normalTabSize, _tabCollider.size.y, _tabCollider.size.z);
				_tabLabel.width = _specialModeBattleBasicList._normalTabSize - _tabLabelDistance;

				_tabButtonList[i].SetActive(true);
				_tabButtonList[i].SendMessage("SetTitle", LocalTextData.GetLocalText(_specialModeBattleBasicList._tabTitleListCode[i]));


				// Only event mode tabs whose dungeon is not live get locked text 2447. Every other
				// tab is sent 0.
				int _lockedTextCode = 0;
				if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_EVENT && (SpecialModeData.IsLiveByTypeAndTabIndex(SpecialModeManager.GetCurrentModeType(), i) == false))
				{
					_lockedTextCode = 2447;
				}
				_tabButtonList[i].SendMessage("SetBlockButtonLocalText", _lockedTextCode);
			}
			else
			{
				_tabButtonList[i].SetActive(false);
			}
		}

		if (_tabInit == false)
		{
			_tabInit = true;
			_objectTabWindow.SendMessage("Sort");
			_objectTabWindow.SendMessage("OnFixedSelect", SpecialModeManager.GetCurrentTabIndex());
		}
	}

	private void SetModeTitle()
	{
		// Every optional element is hidden first, so each mode below shows only its own pieces.
		_objectRemainSecLabel.SetActive(false);
		_objectGrowthPlayCount.SetActive(false);
		_objectGrowthChargeButton.SetActive(false);

		float _remainSec = 0.0f;

		SpecialModeType _modeType = SpecialModeManager.GetCurrentModeType();
		switch (_modeType)
		{
			case SpecialModeType.SMT_RUNE:
				{
					// Rune mode shows no timer. It returns before the label is activated and
					// before any timer is started.
					_dungeonState = SpecialModeDungeonState.NONE;
					return;
				}

			case SpecialModeType.SMT_EVENT:
				{
					_remainSec = EventDateManager.GetEventDungeonLowRemainSec(SpecialModeManager.GetCurrentTabIndex());
					_dungeonState = SpecialModeDungeonState.SMDS_OPEN;

					// An exact zero means no remaining event time. A fixed text is shown and no
					// countdown starts.
					if (_remainSec == 0.0f)
					{
						_objectRemainSecLabel.SetActive(true);
						_objectRemainSecLabel.SendMessage("SetText", LocalTextData.GetLocalText(1466));
						return;
					}
				}
				break;

			case SpecialModeType.SMT_GROWTH:
				{
					_remainSec = GlobalDateManager.GetTodayRemainSeconds();

					bool _dungeonOpenFlag = EventDateManager.isEventGrowthDungeon();
					int _todayWeek = GlobalDateManager.GetTodayWeek();
					// The dungeon is open when the current tab index equals today's week value, or
					// when a growth event is running. During the event, the countdown uses the
					// event's remaining time instead of the rest of today.
					if (SpecialModeManager.GetCurrentTabIndex() == _todayWeek || _dungeonOpenFlag == true)
					{
						_dungeonState = SpecialModeDungeonState.SMDS_OPEN;

						if (_dungeonOpenFlag == true)
						{
							_remainSec = EventDateManager.GetEventGrowthDungeonLowRemainSec();
						}
					}
					else
					{
						// The days to wait come from the tab offset. Tab 3 with today at 1 gives
						// 2, which is decremented to 1, so the countdown is the rest of today plus
						// 86400. Tab 0 with today at 5 gives -5, plus 6, which is also 1.
						int _lockedDay = SpecialModeManager.GetCurrentTabIndex() - _todayWeek;
						if (_lockedDay < 0)
						{
							_lockedDay += 6;
						}
						else
						{
							_lockedDay--;
						}

						_remainSec += (_lockedDay * 86400); // 1440(1 day) * 60(1 time) = 86400
						_dungeonState = SpecialModeDungeonState.SMDS_CLOSE;
					}

					UpdateGrowthChargeButton();
				}
				break;
		}

		_objectRemainSecLabel.SetActive(true);

		// Stops any running countdown first, so only one timer updates the label.
		StopCoroutine("DungeonRemainTimer");
		StartCoroutine("DungeonRemainTimer", _remainSec);
	}

	private void UpdateGrowthChargeButton()
	{
		// Both growth elements start hidden. Exactly one of them is then shown, or none outside
		// growth mode.
		_objectGrowthPlayCount.SetActive(false);
		_objectGrowthChargeButton.SetActive(false);

		SpecialModeType _modeType = SpecialModeManager.GetCurrentModeType();
		if (_modeType != SpecialModeType.SMT_GROWTH)
		{
			return;
		}

		// When wins remain, the count replaces "@" in text 2440. With none left, the charge button
		// appears if reserve charges exist. Otherwise text 2443 is shown.
		if (UserDataManager.DailyData.GetGrowthModeWinLimitCount() > 0)
		{
			_objectGrowthPlayCount.SetActive(true);
			_objectGrowthPlayCount.SendMessage("SetText", LocalTextData.GetLocalText(2440).Replace("@", UserDataManager.DailyData.GetGrowthModeWinLimitCount().ToString()));
			return;
		}

		if (UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount() > 0)
		{
			_objectGrowthChargeButton.SetActive(true);
			return;
		}

		_objectGrowthPlayCount.SetActive(true);
		_objectGrowthPlayCount.SendMessage("SetText", LocalTextData.GetLocalText(2443));
	}

	private IEnumerator DungeonRemainTimer(float _remainSec)
	{
		// Waits one frame before the first label update.
		yield return null;

		StringBuilder _sb = new StringBuilder();
		string _t = string.Empty;

		if (_dungeonState == SpecialModeDungeonState.SMDS_OPEN)
		{
			_t = LocalTextData.GetLocalText(1462);
		}
		else
		{
			_t = LocalTextData.GetLocalText(1461);
		}

		// The refresh interval is coarser while more time remains: 60 s while whole days remain,
		// 10 s while hours remain, and 1 s otherwise. Each tick subtracts exactly the interval it
		// waited.
		float _returnSec = 1;
		while (true)
		{
			// Clearing the length reuses one builder for every tick.
			_sb.Length = 0;

			int _remainDay = GameUtil.GetRemainDay((int)_remainSec);
			int _remainHour = GameUtil.GetRemainHour((int)_remainSec);
			int _remainMinute = GameUtil.GetRemainMin((int)_remainSec);

			if (_remainDay > 0)
			{
				_sb.Append(_remainDay.ToString()).Append(LocalTextData.GetLocalText(11));

				if (_remainHour > 0)
				{
					_sb.Append(" ").Append(_remainHour.ToString()).Append(LocalTextData.GetLocalText(10));
				}
				_returnSec = 60;
			}
			else if (_remainHour > 0)
			{
				_sb.Append(_remainHour.ToString()).Append(LocalTextData.GetLocalText(10));

				if (_remainMinute > 0)
				{
					_sb.Append(" ").Append(_remainMinute.ToString()).Append(LocalTextData.GetLocalText(9));
				}
				_returnSec = 10;
			}
			else if (_remainMinute > 0)
			{
				_sb.Append(_remainMinute.ToString()).Append(LocalTextData.GetLocalText(9));
				_returnSec = 1;
			}
			else
			{
				_sb.Append(LocalTextData.GetLocalText(1418));
				_returnSec = 1;
			}

			_objectRemainSecLabel.SendMessage("SetText", string.Format("{0} {1}", _t, _sb));

			yield return new WaitForSeconds(_returnSec);
			// The value is clamped so it never drops below zero. For example, 40 remaining with a
			// 60 s wait becomes 0, not -20.
			_remainSec = Mathf.Max(0, _remainSec - (int)_returnSec);

			if (_remainSec == 0.0f)
			{
				if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_GROWTH)
				{
					// Growth mode refreshes the global date and event mode refreshes the event
					// dates. Both call OnCompleteDateRequest, and the loop ends in every case.
					WebServerModule.instance.Request(new GlobalDateRequest(OnCompleteDateRequest));
				}
				else if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_EVENT)
				{
					WebServerModule.instance.Request(new EventDateRequest(OnCompleteDateRequest));
				}

				break;
			}
		}
	}

	private void OnCompleteDateRequest()
	{
		// Stops the finished timer before the window is rebuilt. SetModeTitle then starts a new
		// one.
		StopAllCoroutines();

		if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_EVENT)
		{
			EventDateManager.UpdateEventDateDataList(EventDateType.EDT_DUNGEON);
		}

		SetSpecialModeWindow();
	}

	private void SetBackGround()
	{
		if (_specialModeBattleBasicList == null)
		{
			GameUtil.Log("_specialModeBattleBasicList is null");
			return;
		}

		// The background map index comes from the list loaded in Init, chosen by the current tab.
		_objectBackground.SendMessage("ChangeSpriteByPath", BackgroundMapData.GetUiMapPath(_specialModeBattleBasicList.GetBgMapIndex(SpecialModeManager.GetCurrentTabIndex())));
	}

	private void SpecialModeBattleReady(SpecialModeBattleBasic _basic)
	{
		// The basic is stored before the inventory check. OnFadeInCompleteSpecialStart sends this
		// stored value after the fade.
		_selectBasic = _basic;

		// The inventory check applies only when that manager exists. A failed check stops the
		// start without fading.
		if (InventoryMaxCheckManager.instance)
		{
			if (InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
			{
				return;
			}
		}

		BlackScene.instance.SetFadeIn(OnFadeInCompleteSpecialStart);
	}

	private void OnFadeInCompleteSpecialStart()
	{
		// A running battle repeat is reset before the special mode battle is started.
		if (BattleRepeatManager.IsBattleRepeat())
		{
			BattleRepeatManager.Initialize();
		}

		_objectSpecialModeBattleStater.SendMessage("SetSpecialModeBattleReady", _selectBasic);
	}

    public void OnGrowthChargeClick()
    {
		SpecialModeType _modeType = SpecialModeManager.GetCurrentModeType();
		// Charging is offered only in growth mode, and only once the remaining win count is zero.
		if (_modeType != SpecialModeType.SMT_GROWTH)
        {
			return;
        }

		if (UserDataManager.DailyData.GetGrowthModeWinLimitCount() > 0)
        {
			return;
        }

		// The message fills "@" with the buy cost, "#" with the play count granted and "$" with
		// the reserve count.
		string _msg = LocalTextData.GetLocalText(2442).Replace("@", ModePlayLimitData.Data._growthModePlayCountInitBuyCount.ToString());
		_msg = _msg.Replace("#", ModePlayLimitData.Data._growthModePlayCount.ToString());
		_msg = _msg.Replace("$", UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount().ToString());

		if (FindObjectManager.instance)
        {
			// The currency box is built from the buy type, code and count, this object, and text
			// codes 2166 and 1693.
			FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(_msg, (ElementType)ModePlayLimitData.Data._growthModePlayCountInitBuyType, ModePlayLimitData.Data._growthModePlayCountInitBuyCode, ModePlayLimitData.Data._growthModePlayCountInitBuyCount, gameObject, 2166, 1693));
        }
	}

	private void OnMsgOk()
	{
		// When the player has too little of the buy currency, they are sent to the matching shop
		// tab. Only gold and jewelry map to a tab, and any other currency type does nothing.
		if (UserDataManager.UserData.GetCurrencyCountByElementType(ModePlayLimitData.Data._growthModePlayCountInitBuyType) < ModePlayLimitData.Data._growthModePlayCountInitBuyCount)
		{
			ShopTabType _shopTabType = ShopTabType.STT_AP;

			switch ((ElementType)ModePlayLimitData.Data._growthModePlayCountInitBuyType)
			{
				case ElementType.ET_GOLD:
					_shopTabType = ShopTabType.STY_GOLD;
					break;

				case ElementType.ET_JEWELRY:
					_shopTabType = ShopTabType.STY_JEWELRY;
					break;

				default:
					return;
			}

			if(FindObjectManager.instance)
			{
				FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(_shopTabType, false));
			}
		}
		else
		{
			// SetModeTitle is passed as the completion callback, so the title and the charge
			// elements refresh with the new counts.
			WebServerModule.instance.Request(new ChargeModePlayCountRequest(9, SetModeTitle));
			return;
		}
	}

	private void OnMsgX()
    {
		return;
    }
}
