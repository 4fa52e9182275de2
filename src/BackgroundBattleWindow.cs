/*
 * Runs a window for setting up, starting, watching and reviewing repeated background battles in
 * rune, event and growth dungeons. Two entry points reached by SendMessage share the _data field.
 * SetBackgroundBattleWindowByBasic builds fresh repeat data from a stage and shows the count
 * controller. SetBackgroundBattleWindowByData shows either a running repeat with a live countdown
 * or a finished one with its end reason and results. Plus and minus buttons, hold-to-repeat
 * coroutines and a number keypad change the chosen count, and each change is followed by
 * UpdateBattleRepeatCount. Starting, and every resource charge, go through a message box whose
 * answer OnMsgOk routes using _type; charge paths end in OnClickRestart, which rebuilds the setup
 * view for the same stage.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class BackgroundBattleWindow : MonoBehaviour 
{
	public GameObject _objectState;
	public GameObject _objectResult;
	public GameObject _objectResultGrid;
	public GameObject _objectSimpleGrid;
	public GameObject _objectCountController;
	public GameObject _objectCurrentRepeatCount;
	public GameObject _objectSimpleInfo;
	public GameObject _objectPlusButton;
	public GameObject _objectMinusButton;
	public GameObject _objectStartButton;
	public GameObject _objectRepeatStateButton;
	public UILabel _labelControllerTitle;
	public UILabel _labelControllerCount;
	public UILabel _labelStageInfo;
	public UILabel _labelRecordInfo;
	public UILabel _labelWaitTime;
	public GameObject _objectUseAp;
	public UILabel _labelUseApTitle;
	public UILabel _labelUseAP;
	public UILabel _labelResultCount;
	public UILabel _labelResultEndType;
	public GameObject _objectDefaultInfo;
	public GameObject _objectCurrentCountInfo;
	
	private StringBuilder _sb = new StringBuilder();

	/// <summary>
	/// Set from GetMaxCountLimit in the setup view and zeroed while a running repeat is shown.
	/// </summary>
	int _maxRepeatAbleCount = 0; // max value || 최대 반복 가능한 수치
	/// <summary>
	/// In the running view this holds the battles still to go, not the chosen count.
	/// </summary>
	int _repeatCount = 0; // repeat count

	/// <summary>
	/// Clear turn of the stage's enemy battle, looked up from BackgroundBattleManager. Zero shows a
	/// fixed wait text instead of a time, and zero or less blocks starting.
	/// </summary>
	int _stageRecordTurn = 0;
	
	BackgroundBattleRepeatData _data;
	
	enum BackgroundBattleMsgType
	{
		NONE = 0,
		BBMT_START,
		BBMT_CHARGE_MOVEMENT_INVEN,
		BBMT_CHARGE_MOVEMENT,
		BBMT_CHARGE_GROWTH_WIN_COUNT
	}
	/// <summary>
	/// Remembers which message box is open, so OnMsgOk knows which action to run. OnMsgOk and
	/// OnMsgX reset it to NONE.
	/// </summary>
	BackgroundBattleMsgType _type;
	
	/// <summary>
	/// Stored by IsCheckMovementAbleBattle so that OnMsgOk can later use the item or buy the goods.
	/// </summary>
	ItemInvenBasic _movementItemInvenBasic = null;
	GoodsDataBasic _movementDataBasic = null;

	GameObject _objectKeyPad = null;
	GameObject _objectEventTrigger = null;

	/// <summary>
	/// Current wait between steps while a plus or minus button is held. DelayTimeProcess starts it
	/// at _firstDelay and keeps halving it.
	/// </summary>
	float _delay = 0f;
	public float _delayTime = 0.02f;
	public float _firstDelay = 0.15f;
	public float _uTime = 1.0f;
	/// <summary>
	/// Step size for each plus or minus change. DelayTimeProcess raises it while a button is held.
	/// </summary>
	public int _defaultAddCount = 1;
	public int _addCount = 5;
	public float _addLimitDelay = 0.01f;

	void OnEnable()
	{
		// The record info panel opened by OnClickRecordInfoButton starts hidden each time the
		// window is shown.
		_objectSimpleInfo.SetActive(false);
	}
	public void OnClose()
	{
		
		// The default end type marks a repeat that is still running. Running data stays registered
		// so it can be shown again, and only ended data is dropped.
		if(_data != null && _data.GetEndType() != default(BackgroundBattleEndType))
			BackgroundBattleManager.Instance.RemoveBackgroundBattleRepeatData(_data);
		
		_objectEventTrigger = null;

		this.gameObject.SetActive(false);
	}

	void SetEventTrigger(GameObject _object)
	{
		// OnClickRestart notifies this object after a growth mode recharge.
		_objectEventTrigger = _object;
	}


	void SetBackgroundBattleWindowByBasic(SpecialModeBattleBasic _basic)
	{
		// Stops the countdown or hold coroutines left over from the previous view.
		StopAllCoroutines();
		_objectResult.SetActive(false);
		_objectSimpleGrid.SetActive(false);
		_objectResultGrid.SetActive(false);
		_objectCurrentCountInfo.SetActive(false);
		_objectCurrentRepeatCount.SetActive(false);
		_objectState.SetActive(true);
		_objectDefaultInfo.SetActive(true);
		_objectCountController.SetActive(true);
		
		_maxRepeatAbleCount = GetMaxCountLimit(_basic);
		// The count starts at the most the player can afford.
		_repeatCount = _maxRepeatAbleCount;

		_stageRecordTurn = BackgroundBattleManager.Instance.GetClearTurnByBattleIndex(_basic._enemyBattleIndex);
		
		// The wait per battle comes from the clear turn, and the special mode type is converted to
		// the battle mode number that the rest of the code switches on.
		_data = new BackgroundBattleRepeatData(GetTransModeType(_basic.GetModeType()), _basic._index, _maxRepeatAbleCount, _repeatCount, BackgroundBattleInfoData.GetWaitSec(_stageRecordTurn));

		if(_data.GetSpecialModeBattleBasic() == null)
		{
			GameUtil.LogWarning("SetBackgroundBattleWindowByBasic _data SpecialModeBattleBasic is null mode Type : "
			                    + _data.GetModeType()
			                    + " _index :" + _data.GetIndex());
		}

		_objectPlusButton.SetActive(true);
		_objectMinusButton.SetActive(true);
		_objectUseAp.SetActive(true);
		
		_labelControllerTitle.text = LocalTextData.GetLocalText(2532);

		SetSettingDefaultInfoInfo(_basic);
		UpdateBattleRepeatCount();

		_objectRepeatStateButton.SetActive(false);
		_objectStartButton.SetActive(true);
		// The start button receives the stage basic directly.
		_objectStartButton.SendMessage("SetButton", _basic);
	}

	void SetBackgroundBattleWindowByData(BackgroundBattleRepeatData _backgroundBattleRepeatData)
	{
		StopAllCoroutines();
		_objectState.SetActive(false);
		_objectResult.SetActive(false);
		_objectSimpleGrid.SetActive(false);
		_objectResultGrid.SetActive(false);
		_objectCountController.SetActive(false);
		_objectCurrentCountInfo.SetActive(false);
		_objectDefaultInfo.SetActive(false);
		
		_data = _backgroundBattleRepeatData;
		
		// With no data there is nothing to show, so the window closes itself through OnClose.
		if(_data == null )
		{
			base.gameObject.SendMessage("OnClose");
			return;
		}
		
		// The default end type means the repeat is still running, so this branch shows the live
		// view.
		if(_data.GetEndType() == default(BackgroundBattleEndType))
		{
			_objectState.SetActive(true);
			_objectCurrentCountInfo.SetActive(true);
			_objectCurrentRepeatCount.SetActive(true);
			// Shows the current repeat count minus one; for example, a current count of 3 displays
			// 2.
			_objectCurrentCountInfo.SendMessage("SetText", LocalTextData.GetLocalText(2695).Replace("@", (_data.GetCurrentRepeatCount() - 1).ToString())); 

			
			_maxRepeatAbleCount = 0;
			// Battles still to go; for example, a maximum of 10 and a current count of 3 leave 7.
			_repeatCount = _data.GetMaxRepeatCount() - _data.GetCurrentRepeatCount();
			
			_stageRecordTurn = BackgroundBattleManager.Instance.GetClearTurnByBattleIndex(_data.GetSpecialModeBattleBasic()._enemyBattleIndex);
			
			_objectPlusButton.SetActive(false);
			_objectMinusButton.SetActive(false);
			_objectUseAp.SetActive(false);
			
			_labelControllerTitle.text = LocalTextData.GetLocalText(1818);
			
			_objectCurrentRepeatCount.SendMessage("SetText", LocalTextData.GetLocalText(4007).Replace("@", _repeatCount.ToString())); 

			SetSettingDefaultInfoInfo(_data.GetSpecialModeBattleBasic());
			SetSettingRepeatCountInfo(_stageRecordTurn, _repeatCount);
			
			_objectStartButton.SetActive(false);
			_objectRepeatStateButton.SetActive(true);
			_objectSimpleGrid.SetActive(true);
			_objectSimpleGrid.SendMessage("SortList", _data.GetRepeatResultList());
			
			//wait time watch
			int _waitTime = _data.GetTermSec() * (_repeatCount + 1); // TIME PLUS 1 because roof 
			
			// Started by name so that StopAllCoroutines in the setup and hold paths ends it.
			StartCoroutine("TimeCheckProcess", _waitTime);
		}
		else
		{
			// last info 마지막 결과 정보 
			_labelResultCount.text = LocalTextData.GetLocalText(2281).Replace("@", (_data.GetCurrentRepeatCount()).ToString());
			
			// The end type picks the reason text. End types not listed keep whatever text the
			// label already had.
			switch(_data.GetEndType())
			{
			case BackgroundBattleEndType.BBET_COMPLETE_COUNT:
				_labelResultEndType.text = LocalTextData.GetLocalText(2282).Replace("@", (_data.GetCurrentRepeatCount()).ToString());
				break;
			case BackgroundBattleEndType.BBET_NOT_SUPPORT:
			case BackgroundBattleEndType.BBET_MODE_CLOSE:
				_labelResultEndType.text = LocalTextData.GetLocalText(2298);
				break;
			case BackgroundBattleEndType.BBET_ENOUGH_AP:
				if( _data.GetModeType() == 9) // growth dungeon
				{
					_labelResultEndType.text = LocalTextData.GetLocalText(2456);
				}
				else
				{
					_labelResultEndType.text = LocalTextData.GetLocalText(2283);
				}
				break;
			case BackgroundBattleEndType.BBET_FULL_INVENTORY:
				_labelResultEndType.text = LocalTextData.GetLocalText(2285);
				break;
			case BackgroundBattleEndType.BBET_USER_CANCLE:
				_labelResultEndType.text = LocalTextData.GetLocalText(2287);
				break;
			case BackgroundBattleEndType.BBET_NOT_READYRESULT:
				_labelResultEndType.text = LocalTextData.GetLocalText(2287);
				break;
			}
			
			_objectResult.SetActive(true);
			_objectResultGrid.SetActive(true);
			_objectResultGrid.SendMessage("SortList", _data.GetRepeatResultList());
		}
	}
	
	void SetSettingDefaultInfoInfo(SpecialModeBattleBasic _basic)
	{
		// Returns early on a null basic or a missing manager, leaving the labels unchanged.
		if(_basic == null)
			return;
		
		if(BackgroundBattleManager.Instance == null)
			return;
		
		_labelStageInfo.text = _basic.GetBattleStageName(SpecialModeType.NONE);
		_labelRecordInfo.text = LocalTextData.GetLocalText(1780).Replace("@", _stageRecordTurn.ToString());

		string _localText = LocalTextData.GetLocalText(1784);

		// Mode types not listed keep the previous AP title.
		switch(_basic.GetModeType()) // Tokusyudungeon
		{
		case SpecialModeType.SMT_EVENT:
		case SpecialModeType.SMT_RUNE:
			_labelUseApTitle.text = _localText.Replace("@", LocalTextData.GetLocalText(186));
			break;
		case SpecialModeType.SMT_GROWTH:
			_labelUseApTitle.text = _localText.Replace("@", LocalTextData.GetLocalText(1817));
			break;
		}
	}

	/// <summary>
	/// Wait time is the term multiplied by the count, unless the stage has no clear record. For
	/// rune and event dungeons the cost is count times movement, so 5 repeats at 8 movement show
	/// 40; growth dungeons show the count itself.
	/// </summary>
	void SetSettingRepeatCountInfo(int _recordTurn, int _count)
	{
		if(_recordTurn == 0)
			_labelWaitTime.text = LocalTextData.GetLocalText(1793);
		else
			SetTimeText(_data.GetTermSec() * _count);

		switch((BattleModeType)_data.GetModeType())
		{
		case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
			_labelUseAP.text = (_count * _data.GetSpecialModeBattleBasic()._movement).ToString();
			break;
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON :
			_labelUseAP.text = _count.ToString();
			break;
		}
	}

	/// <summary>
	/// Builds a day, hour, minute and second string from GetRemain helpers. Once a larger unit is
	/// written, every smaller unit is written too, even at zero: a split of 1 hour, 0 minutes and 5
	/// seconds shows all three, while 5 seconds alone shows only seconds. A total of zero gives an
	/// empty label.
	/// </summary>
	void SetTimeText(int _totalSec)
	{
		int _day = GameUtil.GetRemainDay(_totalSec);
		int _hour = GameUtil.GetRemainHour(_totalSec);
		int _min = GameUtil.GetRemainMin(_totalSec);
		int _sec = GameUtil.GetRemainSec(_totalSec);

		_sb.Length = 0;

		if(_day != 0)
			_sb.Append(_day).Append(LocalTextData.GetLocalText(11));
		
		if(_sb.Length != 0 || _hour > 0)
			_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));
		
		if(_sb.Length != 0 || _min > 0)
			_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
		
		if(_sb.Length != 0 || _sec > 0)
			_sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));

		_labelWaitTime.text = _sb.ToString();
	}

	/// <summary>
	/// Updates the wait label once a second. The label shows zero once before the coroutine ends.
	/// </summary>
	IEnumerator TimeCheckProcess(int _sec)
	{
		while(true)
		{
			SetTimeText(_sec);

			if(_sec == 0)
				yield break;
			
			yield return new WaitForSeconds(1.0f);
			_sec--;
		}
	}

	/// <summary>
	/// Checks run in order: inventory space, the message box manager, movement or growth play
	/// count, a positive count, then a cleared stage. Only after all of them pass does the yes/no
	/// box open.
	/// </summary>
	public void RequestBackgroundBattleStart()
	{
		if(_data == null)
			return;

		if(!InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven())
			return;

		if((bool)FindObjectManager.instance)
		{
			switch((BattleModeType)_data.GetModeType())
			{
			case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
			case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
				// A failed resource check has already opened a charge dialog and set _type, so
				// starting stops here.
				if(!IsCheckMovementAbleBattle(_data.GetSpecialModeBattleBasic()._movement))
					return;
				break;
			case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON :
				if(!IsCheckPossiblePlayCount())
					return;
				break;
			}


			if(_data.GetCurrentRepeatCount() <= 0)
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1788), null, MsgBoxType.MSG_SHADOW_OK,
												0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,"GUI1*textbar_char1"));
				return;
			}
			
			if(_stageRecordTurn <= 0)
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1786), null, MsgBoxType.MSG_SHADOW_OK,
											0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,"GUI1*textbar_char1"));
				return;
			}

			_type = BackgroundBattleMsgType.BBMT_START;
			// Passing this gameObject makes the box call back OnMsgOk or OnMsgX.
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1783), gameObject, MsgBoxType.MSG_YESNO,
			                                                             0.0f, 2179, 1693) );
		}
	}

	void OnMsgOk()
	{
		switch(_type)
		{
		case BackgroundBattleMsgType.BBMT_START:
			// BackgroundBattle request
			_data.SetMaxRepeatCount(_data.GetCurrentRepeatCount());
			_data.SetCurrentRepeatCount(0);
			
			WebServerModule.instance.Request(new BackgroundBattleStartRequest(_data, gameObject, OnCompleteBackgroundBattleStartReques));
			break;
		case BackgroundBattleMsgType.BBMT_CHARGE_MOVEMENT:
			
			// When the player lacks the currency, only gold and jewelry lead to a shop tab. Any
			// other currency type shows an error box instead.
			if(UserDataManager.UserData.GetCurrencyCountByElementType(_movementDataBasic._buyType) < _movementDataBasic._buyCount)
			{	
				ShopTabType _enterType = ShopTabType.STT_AP;
				switch ((ElementType)_movementDataBasic._buyType)
				{
				case ElementType.ET_GOLD:
					_enterType = ShopTabType.STY_GOLD;
					break;
				case ElementType.ET_JEWELRY:
					_enterType = ShopTabType.STY_JEWELRY;					
					break;				
				default:
					if((bool)FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox( new MessageBoxData( "상점 이동 잘못된 접근 : " + ((ElementType)_movementDataBasic._buyType).ToString() , null, MsgBoxType.MSG_SHADOW_OK,
						                                                             0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,"GUI1*textbar_char1"));
					}
					return;
				}
				if((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetShopMoveMessageBox( new ShopMoveMessageBoxData(_enterType, false ));
				}
				return;
			}
			else
			{
				// With enough currency the movement goods are bought, and on completion
				// OnClickRestart recomputes the maximum count from the new movement.
				PurchaseManager.Instance.OnRequest
					(
						new ShopRequestData
						(
							0, ShopType.ST_NORMAL, _movementDataBasic, null, 
							OnClickRestart
						)
					);
			}
			break;			
		case BackgroundBattleMsgType.BBMT_CHARGE_MOVEMENT_INVEN:

			if(_movementItemInvenBasic == null)
				return;
			
			OnUseItemInvenRandomBox(_movementItemInvenBasic);

			break;
		case BackgroundBattleMsgType.BBMT_CHARGE_GROWTH_WIN_COUNT:
			{
				// Same shop routing as for movement, but using the growth play count purchase
				// settings. Other currency types return silently.
				if(UserDataManager.UserData.GetCurrencyCountByElementType(ModePlayLimitData.Data._growthModePlayCountInitBuyType) < ModePlayLimitData.Data._growthModePlayCountInitBuyCount)
				{
					ShopTabType _enterType = ShopTabType.STT_AP;
					switch ((ElementType)ModePlayLimitData.Data._growthModePlayCountInitBuyType)
					{
					case ElementType.ET_GOLD: 
						_enterType = ShopTabType.STY_GOLD;
						break;
					case ElementType.ET_JEWELRY:
						_enterType = ShopTabType.STY_JEWELRY;					
						break;			

					default: 
						return;
					}

					if((bool)FindObjectManager.instance)
					{
						FindObjectManager.instance.SetShopMoveMessageBox( new ShopMoveMessageBoxData(_enterType, false));
					}
					return;
				}
				else
				{
					WebServerModule.instance.Request(new ChargeModePlayCountRequest(9, OnClickRestart));
				}

				break;
			}
		}
		
		_type = BackgroundBattleMsgType.NONE;
	}
	
	void OnMsgX()
	{
		_type = BackgroundBattleMsgType.NONE;
	}

	void OnCompleteBackgroundBattleStartReques()
	{
		// Once the start request succeeds, every open window closes.
		BackButtonManager.AllCloseWindow(null);
	}
	void UpdatePlayBackgroundBattleList()
	{
		// Cancels the repeat; the callback then drops the data and returns to setup.
		WebServerModule.instance.Request(new BackgroundBattleCancelRequest(_data, OnCompleteExceptionBackgroundBattleCancelRequest));
	}

	void OnCompleteExceptionBackgroundBattleCancelRequest()
	{
		if(_data == null)
			return;

		// The stage basic is read before the data is removed, because setup needs it afterwards.
		SpecialModeBattleBasic _BackupBasic = _data.GetSpecialModeBattleBasic();
		if(_BackupBasic == null)
			return;
		
		BackgroundBattleManager.Instance.RemoveBackgroundBattleRepeatData(_data);
		
		SetBackgroundBattleWindowByBasic(_BackupBasic);
	}

	public void OnClickBackgroundBattleCancel()
	{
		if(_data == null)
			return;

		// After the cancel, the same _data is drawn again, and its end type decides whether the
		// live or the result view shows.
		WebServerModule.instance.Request(new BackgroundBattleCancelRequest(_data, OnCompleteRequestBackgroundBattleCancelRequest));
	}

	void OnCompleteRequestBackgroundBattleCancelRequest()
	{
		SetBackgroundBattleWindowByData(_data);
	}

	/// <summary>
	/// For rune and event dungeons the result is movement divided by the stage cost, capped when a
	/// limit is set. For example, 50 movement at 8 cost gives 6, or 5 under a cap of 5. If movement
	/// is less than the cost, the break leads to 0. Growth dungeons use the remaining daily win
	/// limit, and other types give 0.
	/// </summary>
	int GetMaxCountLimit(SpecialModeBattleBasic _basic)
	{
		switch(_basic.GetModeType())
		{
		case SpecialModeType.SMT_RUNE:
		case SpecialModeType.SMT_EVENT:
			int _movement = UserDataManager.UserData.GetMovement();
			if( _movement >= _basic._movement)
			{
				int _repeatCount = _movement / _basic._movement;
				
				if(BackgroundBattleInfoData.GetMaxLimit() != 0)
					return Mathf.Min(_repeatCount, BackgroundBattleInfoData.GetMaxLimit());
				
				return _repeatCount;
			}
			break;
		case SpecialModeType.SMT_GROWTH:
			return UserDataManager.DailyData.GetGrowthModeWinLimitCount();
		}
		return 0;
	}


	void OnClickMinusRepeat()
	{
		// Steps by _defaultAddCount, which grows while a button is held.
		if(_data.IsAbleMinusRepeatCount())
			_data.MinusRepeatOptionCount(_defaultAddCount);

		UpdateBattleRepeatCount();
	}
	
	public void OnPressMinusRepeat()
	{
		if(!_data.IsAbleMinusRepeatCount())
			return;

		// Restarts both the acceleration and the repeat coroutines, so the speed-up begins again
		// from _firstDelay. Releasing the button stops both.
		StopAllCoroutines();
		StartCoroutine("DelayTimeProcess");
		StartCoroutine("PressMinusRepeatProcess");
	}
	
	public void OnReleaseMinusRepeat()
	{
		StopAllCoroutines();
	}

	// Plus //
	void OnClickPlusRepeat()
	{
		if(_data.IsAblePlusRepeatCount())
			_data.PlusRepeatOptionCount(_defaultAddCount);
		
		UpdateBattleRepeatCount();
	}
	
	public void OnPressPlusRepeat()
	{
		if(!_data.IsAblePlusRepeatCount())
			return;
		
		StopAllCoroutines();
		StartCoroutine("DelayTimeProcess");
		StartCoroutine("PressPlusRepeatProcess");
	}
	
	public void OnReleasePlusRepeat()
	{
		StopAllCoroutines();
	}

	
	/// <summary>
	/// Every _uTime seconds of frame time, _delay halves. Starting from 0.15 it goes 0.075, 0.0375,
	/// 0.01875, 0.009375; at the next halving it is below 0.01, so the step grows from 1 to 6. Each
	/// later halving adds _addCount again until the button is released.
	/// </summary>
	IEnumerator DelayTimeProcess()
	{
		_delay = _firstDelay; 
		_defaultAddCount = 1;

		float _time = 0f;
		
		while(_delay > 0f)
		{
			if(_time < _uTime)
			{
				_time += Time.deltaTime;
			}
			else
			{
				if( _delay < 0.01f)
				{
					_defaultAddCount += _addCount;
				}

				_time = 0f;
				_delay /= 2;
			}

			yield return null;
		}
	}

	IEnumerator PressMinusRepeatProcess()
	{
		// Steps once per loop at the current _delay and ends when the limit is reached.
		while(_data.IsAbleMinusRepeatCount())
		{
			OnClickMinusRepeat();
			yield return new WaitForSeconds(_delay);
		}
	}

	IEnumerator PressPlusRepeatProcess()
	{
		while(_data.IsAblePlusRepeatCount())
		{
			OnClickPlusRepeat();
			yield return new WaitForSeconds(_delay);
		}
	}

	void UpdateBattleRepeatCount()
	{
		_labelControllerCount.text = _data.GetCurrentRepeatCount().ToString();
		_objectMinusButton.SendMessage("SetButtonEnable", _data.IsAbleMinusRepeatCount() );
		_objectPlusButton.SendMessage("SetButtonEnable", _data.IsAblePlusRepeatCount() );

		// Refreshes the wait time and AP cost for the newly chosen count.
		SetSettingRepeatCountInfo(_stageRecordTurn, _data.GetCurrentRepeatCount());
	}


	public void OnClickRecordInfoButton()
	{
		_objectSimpleInfo.SetActive(true);
	}
				
	int GetTransModeType(SpecialModeType _type)
	{
		switch(_type)
		{
		case SpecialModeType.SMT_RUNE:
			return (int)BattleModeType.BATTLE_MODE_RUNE_DUNGEON;
		case SpecialModeType.SMT_EVENT:
			return (int)BattleModeType.BATTLE_MODE_EVENT_DUNGEON;
		case SpecialModeType.SMT_GROWTH:
			return (int)BattleModeType.BATTLE_MODE_GROWTH_DUNGEON;
		}
		
		// Unknown special mode types log a warning and map to 0.
		GameUtil.LogWarning("Cant Trans for Mode Type " + _type.ToString() );
		return 0;
	}

	public void OnClickRestart()
	{
		if( _data != null )
		{
			// The basic is read before the data is removed, because setup needs it afterwards.
			SpecialModeBattleBasic _basic = _data.GetSpecialModeBattleBasic();

			BackgroundBattleManager.Instance.RemoveBackgroundBattleRepeatData(_data);

			SetBackgroundBattleWindowByBasic(_basic);

			if(_basic.GetModeType() == SpecialModeType.SMT_GROWTH)
			{
				// Growth mode tells an active trigger object to refresh its charge button.
				if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
				{
					_objectEventTrigger.SendMessage("UpdateGrowthChargeButton");
				}
			}
		}

	}

	bool IsCheckMovementAbleBattle(int _needMovement)
	{
		// With enough movement this returns true. Otherwise it opens a charge dialog and always
		// returns false.
		if(UserDataManager.UserData.GetMovement() >= _needMovement)
			return true;
		
		_movementItemInvenBasic = ItemInvenManager.GetItemInvenResourceByResourceType(6);
		_movementDataBasic = ShopGoodsData.GetMovementGoodsDataBasic();
		
		string _localText = LocalTextData.GetLocalText(168); // 행동력을 $ 회복
		
		ElementType _buyId = ElementType.ET_NONE;
		int _buyCode = 0;
		int _buyCount = 0;
		int _chargeMovementCount = 0;
		
		// An owned movement item is offered before shop goods; a single item is used, and the AP
		// gained is the amount for the player's level.
		if( _movementItemInvenBasic != null && _movementItemInvenBasic.GetCount() != 0 )
		{
			_buyId = ElementType.ET_RESOURCES;
			_buyCode = _movementItemInvenBasic.GetCode();
			_buyCount = 1;
			
			_type = BackgroundBattleMsgType.BBMT_CHARGE_MOVEMENT_INVEN;
			
			ResourcesBasic _data = ResourcesData.GetResourcesBasicByCode(_buyCode);
			
			if(_data != null)
				_localText = _localText.Replace("$", string.Format("{0} {1}", _data._nameNoneBB, _buyCount.ToString()));
			
			_chargeMovementCount = UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel()); // user movement count
		}
		else
		{
			_buyId = (ElementType)_movementDataBasic._buyType;
			_buyCode = _movementDataBasic._buyCode;
			_buyCount = _movementDataBasic._buyCount;
			
			_type = BackgroundBattleMsgType.BBMT_CHARGE_MOVEMENT;
			_localText = _localText.Replace("$", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(_movementDataBasic._buyType), _buyCount.ToString()));
			
			_chargeMovementCount = ShopGoodsData.GetMovementChargeCount();
		}
		
		// In the prompt, "$" is filled with the cost and "@" with the AP gained.
		_localText = _localText.Replace("@", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(11), _chargeMovementCount.ToString() )); // AP
		
		if((bool)FindObjectManager.instance)
		{
			FindObjectManager.instance.SetCurrencyMessageBox(
				new CurrencyUseMessageBoxData( _localText, 
				                              _buyId, 
				                              _buyCode, 
				                              _buyCount, 
				                              gameObject, 2166, 1693)	);
		}
		
		return false;
	}

	bool IsCheckPossiblePlayCount()
	{
		// Passes while daily growth wins remain. Otherwise it offers to buy more if reserve
		// charges exist, or shows an info box if none remain.
		if(UserDataManager.DailyData.GetGrowthModeWinLimitCount() <= 0) // VICTORY POSSIBLE CHECK
		{
			if( UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount() > 0 )
			{
				_type = BackgroundBattleMsgType.BBMT_CHARGE_GROWTH_WIN_COUNT;

				string _localText = LocalTextData.GetLocalText(2442).Replace("@", ModePlayLimitData.Data._growthModePlayCountInitBuyCount.ToString());
				_localText = _localText.Replace("#", ModePlayLimitData.Data._growthModePlayCount.ToString());
				_localText = _localText.Replace("$", UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount().ToString());

				if((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetCurrencyMessageBox(
							new CurrencyUseMessageBoxData( _localText, 
							                              (ElementType)ModePlayLimitData.Data._growthModePlayCountInitBuyType, 
							                              ModePlayLimitData.Data._growthModePlayCountInitBuyCode, 
							                              ModePlayLimitData.Data._growthModePlayCountInitBuyCount, 
							                              gameObject, 2166, 1693)	);
				}
			}
			else
			{
				if((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(2430), null, MsgBoxType.MSG_BASE, 0.0f) );
				}
			}
			
			return false;
		}
		
		return true;
	}

	void OnUseItemInvenRandomBox(ItemInvenBasic _itemInvenBasic)
	{
		// Uses one item only while the player owns one, then restarts the setup view on
		// completion.
		if(_itemInvenBasic.GetCount() > 0)
			WebServerModule.instance.Request(new ItemInvenResourceUse(_itemInvenBasic, 1, OnClickRestart));
	}

	public void OnClickKeyPadShow()
	{
		// The keypad is created once and reused, and it is capped at the data's maximum repeat
		// count.
		if(_objectKeyPad == null )
			_objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard( gameObject, _labelControllerCount, _data.GetMaxRepeatCount(),
			                                                        "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON, KeyBoardPopUpWindow.KBPUW_NONE);
		else
			NumberKeyBoardManager.SetNumberKeyBoardData(_objectKeyPad, gameObject, _labelControllerCount, _data.GetMaxRepeatCount(),
			                                            "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON, KeyBoardPopUpWindow.KBPUW_NONE);
	}
	
	void SetInputLabelCount(string _count)
	{
		_objectKeyPad.SetActive(false);

		if(_data == null )
			return;

		int _RepeatCount = 0;
		// Input that cannot be parsed becomes 0, because TryParse leaves the out value at 0 on
		// failure.
		int.TryParse(_count, out _RepeatCount);
		_data.SetCurrentRepeatCount(_RepeatCount);
		
		UpdateBattleRepeatCount();
	}
}
