/*
 * Drives a character event window that shows the event's target character, a gauge of owned
 * character pieces against the combination requirement, a mission grid and a remaining-time
 * countdown. OpenWindow and OpenWindowModal call SetData, which loads event data (type 2 only),
 * fills the character, piece icon, gauge, texts and background, checks for a claimable character
 * reward and starts the countdown; the grid is then filled now or through a callback. A mission
 * reward goes to the server from OnGetReward, and OnGetMissionRewardComplete then checks the piece
 * count, plays the effect and animates the gauge. Coroutines are started by name, so the
 * string-based StopCoroutine calls can cancel them.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class CharEventMissionWindow : PackageWindowBase 
{
	/// <summary>
	/// Each transform gets one grid item from InitGridItem, so the grid shows at most this many
	/// missions.
	/// </summary>
	public Transform[] _transformGridItem = null;
	public Transform _transformPieceIcon;

	public GameObject _objectRewardEffect = null;
	public GameObject _objectCharIcon = null;
	public GameObject _objectProcessGauge = null;
	public GameObject _objectBackground = null;
	public GameObject _objectBackgroundUpper = null;
	public GameObject _objectTitleText = null;
	public GameObject _objectTotalDayText = null;
	public GameObject _objectRemainTimeText = null;
	public GameObject _objectDayProgressText = null;
	public GameObject _objectGetCharInfoText = null;
	public GameObject _objectProgressCountText = null;
	public GameObject _objectUserReviewWindow = null;
	public GameObject _objectIllustrationWindow = null;
	public GameObject _objectCharCardSimpleWindow = null;
	public GameObject _objectUiMoveController = null;

	// 아이템 획득 UI
	public float _gaugeProcessTime = 0.5f;
	public float _effectProcessTime = 1.0f;

	/// <summary>
	/// _curCount and _curGauge are shared by SetProgressGauge, AddProgressGauge and ProcessGauge;
	/// the gauge animation starts from _curGauge.
	/// </summary>
	private int _curCount = 0;
	private float _curGauge = 0.0f;
	/// <summary>
	/// A value of 0 means no combination was found, and every gauge and reward check returns early.
	/// </summary>
	private int _requireResourceCode = 0;
	private int _requireResourceCount = 0;

	private CharBasic _charBasic = null;
	private EventDataBasic _eventDataBasic = null;

	private List<GameObject> _objectGridItemList = null;
	private MissionInvenBasic _rewardMissionInvenBasic = null;
	private GameObject _objectPieceIcon = null;

	public void OnClickCharInfo()
	{
		if(_objectCharCardSimpleWindow != null)
		{
			_objectCharCardSimpleWindow.SetActive(true);
			// Shows the event character at its maximum growth level.
			BattleCharData _battleCharData = new BattleCharData(
				GameUtil.ConvertSimpleByCharCode(
					_charBasic._code,
					(byte)_charBasic._growthInfo._maxLevel,
					(int)0));
			_objectCharCardSimpleWindow.SendMessage("SetCharacterSimpleData", _battleCharData);
		}
	}

	public void OnClickIllustration()
	{
		if(_objectIllustrationWindow != null)
		{
			_objectIllustrationWindow.SetActive(true);
                    _objectIllustrationWindow.SendMessage("SetCharInfo", 
				new IllustrationViewInfo( 
					_charBasic,
					_charBasic._name, 
					_charBasic.GetCharDesignBasic( 0 ).GetNpcHelpText(),
					_charBasic.GetCharDesignBasic( 0 )._npcPrefeb,
					false ));

			_objectIllustrationWindow.SendMessage( "SelectTabIndex", GameUtil.ParseInt(0));
		}	
	}

	public void OnClickUserPost()
	{
		if(_objectUserReviewWindow != null)
		{
			_objectUserReviewWindow.SetActive(true);

			int type = 0;
			int code = _charBasic.GetUniqueCode();
			ReviewPostsListData postsListData = new ReviewPostsListData(type, code);

			_objectUserReviewWindow.SendMessage("SetReviewWindow", postsListData);
		}
	}
	
	public override void Init()
	{
		base.Init();
		// Creates the grid items; _objectGridItemList stays null until this runs, and SetGridItem
		// depends on it.
		InitGridItem();
	}

	public override void OpenWindow( FestivalDataBasic _basic )
	{
		base.OpenWindow(_basic);

		SetData();

		// When the check returns true, filling the grid is left to the SetGridItem callback handed
		// to it; otherwise the grid is filled right away.
		if(MissionManager.CheckPossibleEventMission(SetGridItem))
		{
			return;
		}

		SetGridItem();
	}

	public override void OpenWindowModal( FestivalDataBasic _basic )
	{
		base.OpenWindowModal(_basic);

		SetData();

		if(MissionManager.CheckPossibleEventMission(SetGridItem))
		{
			return;
		}

		SetGridItem();
	}

	void GetCharRewardRequest()
	{
		WebServerModule.instance.Request(new CharEventMissionGetRewardRequest(gameObject, _eventDataBasic._code, OnCompleteGetCharReward));
	}

	void OnCompleteGetCharReward()
	{
		// Looks up the inventory entry of type 1 that holds the piece resource.
		ItemInvenBasic basic = ItemInvenManager.GetItemInvenByCode(
			_requireResourceCode,
			1);

		if(basic != null)
		{
			// After the server confirms the character reward, the required piece count is removed
			// on the client by adding a negative amount, so the gauge recomputed below shows the
			// spent pieces.
			UserDataManager.AddUserItemByClient(
				basic.GetIndex(),
				6,
				_requireResourceCode,
				-_requireResourceCount,
				false);
		}

		// Stops any running gauge animation before SetProgressGauge sets the scale directly.
		StopCoroutine("ProcessGauge");
		_objectRewardEffect.SetActive(false);
		SetProgressGauge();
	}

	void OnGetMissionRewardComplete()
	{
		// The piece count is checked before the gauge animates, so a mission reward that completes
		// the set requests the character at once.
		CheckGetCharReward();
		_objectRewardEffect.SetActive(false);

		StopCoroutine("ProcessGauge");
		// Stopping first restarts the effect timer when rewards arrive one after another.
		StopCoroutine("GetMissionRewardEffectProcess");
		StartCoroutine("GetMissionRewardEffectProcess");
		SetGridItem();
	}

	void CheckGetCharReward()
	{
		if(_requireResourceCode == 0)
		{
			return;
		}

		// Also refreshes _curCount, which the gauge methods read.
		_curCount = ItemInvenManager.GetItemInvenCountByCode(1, _requireResourceCode);

		if(_curCount >= _requireResourceCount)
		{
			GetCharRewardRequest();
		}
	}

	IEnumerator GetMissionRewardEffectProcess()
	{
		_objectRewardEffect.SetActive(true);
		// After the effect delay, AddProgressGauge animates the gauge from the old count to the
		// new one.
		yield return new WaitForSeconds(_effectProcessTime);
		AddProgressGauge();
	}

	void OnQuickMove(MissionDataBasic _missionDataBasic)
	{
		// Hands the controller this window and the message name OnClose along with the mission's
		// target window.
		_objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(_missionDataBasic._windowType, _missionDataBasic._windowSubIndex, 0, gameObject, "OnClose"));
	}



	void InitGridItem()
	{
		_objectGridItemList = new List<GameObject>();

		for (int i = 0; i < _transformGridItem.Length; ++i)
		{
			GameObject objectItem = Instantiate(Resources.Load("Prefabs/Festival/CharEventMissionGridItem", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity)as GameObject;
			Transform _transformItem = objectItem.transform;
			_transformItem.parent = _transformGridItem[i];
			_transformItem.localScale = Vector3.one;
			_transformItem.localPosition = Vector3.zero;
			_objectGridItemList.Add(objectItem);
		}
	}
	
	void SetData()
	{
		_eventDataBasic = EventData.GetEventDataBasicByCode(_festivalBasic._eventCode);

		if(_eventDataBasic == null)
		{
			GameUtil.Log("EventDataBasic is null" + _festivalBasic._eventCode);
			return;
		}

		// Only event data type 2 is handled; any other type skips the rest of the setup.
		if(_eventDataBasic._eventDataType != 2)
		{
			GameUtil.Log("EventDataBasicType Not Match " + _eventDataBasic._eventDataType);
			return;
		}

		// _magicValue1 holds the character code as a float and is rounded; SetPieceIcon reads the
		// same value.
		SetCharContainer(Mathf.RoundToInt(_eventDataBasic._magicValue1));
		SetPieceIcon();
		SetProgressGauge();
		SetTitleText();
		SetEventDateText();
		SetGetCharInfoText();
		SetBackground();
		CheckGetCharReward();

		StartCoroutine("ProcessRemainTime");
	}

	void SetGridItem()
	{
		List<MissionInvenBasic> missionInvenBasicList = MissionManager.GetMissionInvenBasicListByTerm(3);

		if(missionInvenBasicList == null)
		{
			GameUtil.Log("CharEventMissionWindow - SetGridItem - MissionInvenBasicList is null");
			return;
		}

		int i = 0;
		int j = 0;

		// Item i shows mission i; items past the mission count are hidden, and missions past the
		// item count are not shown.
		for (i = 0, j = _objectGridItemList.Count; i <  j; ++i)
		{
			if(i < missionInvenBasicList.Count)
			{
				_objectGridItemList[i].SetActive(true);
				_objectGridItemList[i].SendMessage("SetEventTrigger", gameObject);
				_objectGridItemList[i].SendMessage("SetData", missionInvenBasicList[i]);
			}
			else
			{
				_objectGridItemList[i].SetActive(false);
			}
		}
	}

	void SetCharContainer(int _charCode)
	{
		_charBasic =
			CharInfoData.GetCharBasicByCode(_charCode);

		if(_charBasic == null)
		{
			GameUtil.Log("CharEventMissionWindow - SetCharContainer _charBasic is null Code : " + _charCode);
			return;
		}

		_objectCharIcon.SendMessage("SetStar", _charBasic);
		_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
		_objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);

		// The NPC is shown only when the character's first design has an illustration prefab.
		if(_charBasic.GetCharDesignBasic(0).IsIllustrationPrefab)
		{
			SetNpc(_eventDataBasic._eventPrefab);
		}
	}
	
	void SetNpc(string _npcName)
	{
		if(_objectNpc != null)
		{
			_objectNpc.SetActive(true);
			_objectNpc.SendMessage("SetNpc", _npcName);
		}
	}

	void SetPieceIcon()
	{
		// Reset first, so a failed combination lookup leaves the code at 0 and turns the gauge
		// off.
		_requireResourceCode = 0;
		_requireResourceCount = 0;

		CombinationBasic basic = CharCombinationData.GetCombinationBasicByCharCode(Mathf.RoundToInt(_eventDataBasic._magicValue1));

		if(basic != null)
		{
			_requireResourceCode = basic._materialResourceCode;
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_requireResourceCode);

			if(resourcesBasic != null)
			{
				// The icon is created once and reused when the window opens again.
				if(_objectPieceIcon == null)
				{
					_objectPieceIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
					_objectPieceIcon.transform.parent = _transformPieceIcon;
					_objectPieceIcon.transform.localScale = Vector3.one;
					_objectPieceIcon.transform.localPosition = Vector3.zero;
					_objectPieceIcon.transform.SendMessage("OnColliderEnabled", false);
				}

				_objectPieceIcon.SendMessage("SetResourcesInvenBasic", resourcesBasic);
			}

			_requireResourceCount = basic._materialResourceNumber;
		}
	}

	void SetProgressGauge()
	{
		if(_requireResourceCode == 0)
		{
			return;
		}

		_curCount = ItemInvenManager.GetItemInvenCountByCode(1, _requireResourceCode);

		// With 30 of 50 pieces the gauge is 0.6; counts above the requirement give more than 1,
		// which the scale clamps.
		_curGauge = (float)_curCount / (float)_requireResourceCount;
		_objectProcessGauge.transform.localScale = new Vector3(Mathf.Min(1.0f, _curGauge), 1.0f, 1.0f);

		SetPointText(_curCount, _requireResourceCount);
	}

	void AddProgressGauge()
	{
		if(_requireResourceCode == 0)
		{
			return;
		}

		// The ratio is taken from the count before the refresh, so the animation starts from the
		// old value: with 30 pieces before, 40 after and 50 needed, the gauge goes from 0.6 to
		// 0.8.
		_curGauge = (float)_curCount / (float)_requireResourceCount;
		_curCount = ItemInvenManager.GetItemInvenCountByCode(1, _requireResourceCode);
		SetPointText(_curCount, _requireResourceCount);
		// This target is not clamped; ProcessGauge stops at full scale.
		StartCoroutine("ProcessGauge", (float)_curCount / (float)_requireResourceCount);
	}

	void SetPointText(int _curCount, int _buyCount)
	{
		_objectProgressCountText.SendMessage(
			"SetText",
			string.Format("{0}/{1}",
				_curCount,
				_buyCount));
	}

	void SetGetCharInfoText()
	{
		// Local text 5029 with its @ replaced by the character's star value and name.
		_objectGetCharInfoText.SendMessage("SetText", LocalTextData.GetLocalText(5029).Replace("@", string.Format("{0} {1}", _charBasic._star, _charBasic._name)));
	}

	void SetEventDateText()
	{
		EventDateData _eventDateData =
			EventDateManager.GetEventDateData(3, _eventDataBasic._code);

		if(_eventDateData == null)
		{
			GameUtil.Log("_eventDateData is null Event Code : " + _eventDataBasic._code);
			return;
		}

		// The day number shown is GetRemainDay of the event's start seconds plus one.
		int endTime = _eventDateData.GetEventStartSec();
		int rDay = GameUtil.GetRemainDay(endTime) + 1;
		_objectDayProgressText.SendMessage("SetText", LocalTextData.GetLocalText(5025).Replace("@", rDay.ToString()));

		DateTime _startDateTime = _eventDateData.GetStartDate();
		DateTime _endDateTime = _eventDateData.GetEndDate();
		// DateTime ticks are 100 ns, so 10,000,000 make a second; a span of 7.5 days rounds up to
		// 8 total days.
		float _span = (_endDateTime.Ticks - _startDateTime.Ticks) / 10000000f;
		float _day = _span / 60f / 60f / 24f;
		_objectTotalDayText.SendMessage("SetText", LocalTextData.GetLocalText(5026).Replace("@", Mathf.CeilToInt(_day).ToString()));
	}

	void SetTitleText()
	{
		_objectTitleText.SendMessage("SetText", _eventDataBasic._name);
	}

	void SetBackground()
	{
		// The value none keeps the default sprite for that layer.
		if(_eventDataBasic._uiBackGround1.CompareTo("none") != 0)
		{
			_objectBackground.SendMessage("ChangeSpriteByPath", _eventDataBasic._uiBackGround1);
		}
	
		if(_eventDataBasic._uiBackGround2.CompareTo("none") != 0)
		{
			_objectBackgroundUpper.SendMessage("ChangeSpriteByPath", _eventDataBasic._uiBackGround2);
		}
	}

	void OnGetReward(MissionInvenBasic _missionInvenBasic)
	{
		if(_missionInvenBasic.GetMissionInvenIndex() == 0 || _missionInvenBasic.IsInsertWaitBasic())
		{
			GameUtil.Log("OnRewardItem None Index");
			return;
		}

		// Kept for IsPopupShowGoods, which checks what this mission rewards.
		_rewardMissionInvenBasic = _missionInvenBasic;

		// Unlike the item list's handler, completion goes to OnGetMissionRewardComplete on this
		// window.
		WebServerModule.instance.Request(
			new MissionRewardRequest(_missionInvenBasic.GetMissionInvenIndex(), gameObject, OnGetMissionRewardComplete));

		_missionInvenBasic.ReceiveReward();
	}

	void AddResultGoods(RandomGoodsBasic _basic)
	{
		// Goods are shown in the reward popup unless IsPopupShowGoods filters them out.
		if(IsPopupShowGoods(_basic))
		{
			if(FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetRewardPopup(_basic, null);
			}
		}
	}

	bool IsPopupShowGoods(RandomGoodsBasic _basic)
	{
		if(_eventDataBasic == null)
		{
			return true;
		}

		// A mission reward of type 6 whose code equals the piece resource shows no popup.
		if(_rewardMissionInvenBasic.GetMissionDataBasic()._rewardType1 == 6 &&
			_requireResourceCode == _rewardMissionInvenBasic.GetMissionDataBasic()._rewardCode1)
		{
			return false;
		}

		return true;
	}
	
	// 유효시간 연산
	IEnumerator ProcessRemainTime()
	{
		// Uses the festival's own event type and code, whereas SetEventDateText uses type 3; if no
		// date data is found the window closes at once.
		EventDateData _eventDateData = EventDateManager.GetEventDateData(_festivalBasic._eventType, _festivalBasic._eventCode);

		if(_eventDateData == null)
		{
			TimeOutCloseProcess();
			yield break;
		}

		int _sec = 0;
		int _min = 0;
		int _hour = 0;

		int _eventRemainSec = _eventDateData.GetEventRemainSec();
		int _todayRemainSec = GlobalDateManager.GetTodayRemainSeconds();

		// Counts down the shorter of event time and time left today: if the event ends in 5 hours
		// but the day ends in 3, the countdown shows 3 hours.
		if(_todayRemainSec>_eventRemainSec)
		{
			_hour = GameUtil.GetRemainHour(_eventRemainSec);
			if(_hour <= 0) _hour = 0;
			_min = GameUtil.GetRemainMin(_eventRemainSec);
			if(_min <= 0)	_min = 0;
			_sec = GameUtil.GetRemainSec(_eventRemainSec);
			if(_sec <= 0) _sec = 0;
		}else
		{
			_hour = GameUtil.GetRemainHour(_todayRemainSec);
			if(_hour <= 0) _hour = 0;
			_min = GameUtil.GetRemainMin(_todayRemainSec);
			if(_min <= 0)	_min = 0;

			_sec = GameUtil.GetRemainSec(_todayRemainSec);
			if(_sec <= 0) _sec = 0;
		}
		
		StringBuilder _sb = new StringBuilder();
		
		// Ticks once per second locally, borrowing from minutes and hours: 1:00:00 becomes
		// 0:59:59. The loop ends at zero or when hours would go negative, and the window then
		// closes.
		while(true)
		{
			_sb.Length = 0;

			if(_hour <= 0 && _min <= 0 && _sec <= 0)
			{
				break;
			}
				
			_sb.Append(LocalTextData.GetLocalText(5030)).Append(" ");
			_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));
			_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
			_sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
			
			_objectRemainTimeText.SendMessage("SetText", _sb.ToString());
			
			yield return new WaitForSeconds(1.0f);
				
			_sec = _sec - 1;
			
			if(_sec < 0)
			{
				_sec = _sec + 60;
				_min = _min - 1;
				
				if(_min < 0)
				{
					_min = _min + 60;					
					_hour = _hour - 1;
					
					if(_hour < 0)
					{
						break;
					}
				}
			}
		}

		TimeOutCloseProcess();
	}

	// 게이지 변환
	IEnumerator ProcessGauge(float _fillGauge)
	{
		// Linear interpolation from the value at the start: going from 0.6 to 0.8 over 0.5 s gives
		// 0.7 at 0.25 s.
		float _startGauge = _curGauge;
		float _curTime = 0.0f;

		while(true)
		{
			_curTime += Time.deltaTime;
				
			if(_curTime >= _gaugeProcessTime)
			{
				_curGauge = _fillGauge;
				_objectProcessGauge.transform.localScale = new Vector3( _curGauge, 1.0f, 1.0f) ;
				break;
			}
				
			_curGauge = (_fillGauge - _startGauge) * (_curTime / _gaugeProcessTime) + _startGauge;
				
			// Clamps to full scale and ends the animation early.
			if(_curGauge >= 1.0f)
			{
				_objectProcessGauge.transform.localScale = Vector3.one;
				break;
			}
	
			_objectProcessGauge.transform.localScale = new Vector3(_curGauge, 1.0f, 1.0f);
			yield return null;
		}

		// The reward effect is hidden once the animation ends, whichever way the loop exits.
		_objectRewardEffect.SetActive(false);
	}

	void TimeOutCloseProcess()
	{
		// Closes the window, then requests the global date (which runs OnCheckPopup on reply) and
		// the event dates again.
		gameObject.SendMessage("OnClose");
		WebServerModule.instance.Request(new GlobalDateRequest(OnCheckPopup));
		WebServerModule.instance.Request(new EventDateRequest(null));
	}
	
	void OnDisable()
	{
		_curCount = 0;
		_charBasic = null;
		_objectOwner = null;
		_eventDataBasic = null;
		_rewardMissionInvenBasic = null;
		// Stops the countdown and the gauge animation, so each opening starts them fresh.
		StopAllCoroutines();
		_objectRewardEffect.SetActive(false);

		if(_objectGridItemList != null)
		{
			for (int i = 0; i < _objectGridItemList.Count; ++i)
			{
				_objectGridItemList[i].SetActive(false);
			}
		}
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			// On resume the countdown restarts and reads the remaining seconds again instead of
			// going on from the paused count.
			StopCoroutine("ProcessRemainTime");
		}
		else
		{
			StartCoroutine("ProcessRemainTime");
		}
	}
		
	public override void OnClose()
	{
		// The owner is notified before the object is deactivated, because OnDisable clears
		// _objectOwner.
		if(_objectOwner != null)
		{
			_objectOwner.SendMessage("OnClose");
		}
		gameObject.SetActive(false);
		base.OnClose();
	}

	void OnCheckPopup()
	{
		FestivalManager.Instance.CheckPopup(AutoPopupLocation.APL_LOBBY, true);
	}
}
