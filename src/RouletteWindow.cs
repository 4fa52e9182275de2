/*
 * Runs a reward roulette window. It fills the reward icons from table data, shows whether a spin
 * is available or how long until the next one, and asks the server for a spin when the button is
 * pressed. The server reply starts a wheel animation chosen by goods index. A random-box result
 * sends a second request, and once goods data is in hand the matching viewer prefab is shown on
 * the result card. FestivalManager.Instance.IsRouletteEvent stays raised for the whole spin and
 * makes the close, click and icon handlers return early, while the back button is blocked
 * alongside it. On enable the NPC model slides in along an easing curve.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RouletteWindow : PackageWindowBase 
{
	/// <summary>
	/// Viewer prefab names indexed by element type value; an empty entry means GetViewer loads
	/// nothing for that type. Its 21 entries match the size of _objectViewer, which caches the
	/// loaded instances at the same index.
	/// </summary>
	private string[] _stringItemViewerName = {
			string.Empty,					// ET_NONE
			"CharacterViewer",				// ET_CHAR
			"EquipmentViewer",				// ET_EQUIP
			string.Empty,					// ET_ENCHANT
			string.Empty,					// ET_ITEM
			"RandomBoxViewer",				// ET_RANDOM_BOX
			"ResourcesViewer",				// ET_RESOURCES
			"CurrencyViewer", 				// ET_GOLD
			string.Empty, 					// ET_SCROLL
			string.Empty, 					// ET_WORD
			string.Empty, 					// ET_MATERIAL
			string.Empty, 					// ET_TASK
			string.Empty, 					// ET_QUEST
			string.Empty, 					// ET_JEM
			string.Empty, 					// ET_EPINFO
			string.Empty, 					// ET_POSTBOX
			"CostumeViewer",				// ET_COSTUME
			string.Empty, 					// ET_PVP_AVATAR
			string.Empty,
			"SoulItemViewer",				// ET_SOUL_ITEM
			string.Empty,
	};

	public GameObject _objectMsgBox = null;
	public Animation _animation = null;
	public GameObject[] _objectRewardList = null;
	public GameObject _objectFreeCount = null;
	public GameObject _objectRouletteButton = null;
	public UILabel _labelButtonTitle = null;
	public string _buttonNormalName = "bt_normal4";
	public string _buttonPointName = "bt_point4";

	private GameObject[] _objectViewer = new GameObject[21];
	public GameObject _objectCardParent = null;
	public Transform _transformCardParent = null;
	private Vector3 _cardParentDefaultPos = Vector3.zero;

	/// <summary>
	/// Goods won by the current spin. StartResultAnimation waits until this is non-null, and
	/// SetGoodsData clears it before it is filled directly or through AddResultRandomBox.
	/// </summary>
	private RandomGoodsBasic _resultGoodsData = null;
	/// <summary>
	/// Clip names in the order the Animation component enumerates them. The server goods index
	/// picks a clip from this list, so clip order must line up with reward order.
	/// </summary>
	private List<string> _animationNameList = new List<string>();

	// 룰렛 모델링 이동
	public float _moveSec;
	public Vector3 _defaultNpcPos;
	public Vector3 _targetNpcPos;
	private Transform _transNpc = null;

	void Awake()
	{
		_transNpc = _objectNpc.transform;
		_cardParentDefaultPos = _transformCardParent.localPosition;

		// Reward icons get 1-based indices: icon i shows table entry i+1 and reports i+1 back
		// through SelectRewardIcon, because the window registers itself as each icon's event
		// trigger.
		int i = 0, j = _objectRewardList.Length;
		TimeRetentionRewardBasic _basic;
		while (i < j)
		{
			_basic = TimeRetentionData.Data.GetRewardBasicByIndex(i+1);

			_objectRewardList[i].SendMessage("SetUniqueIndex",i+1);
			_objectRewardList[i].SendMessage("SetEventTrigger",gameObject);				
			_objectRewardList[i].SendMessage("ChangeSpriteByPath",_basic._iconPath);	
			// The n0 format groups thousands with no decimals, so a count of 12345 shows as 12,345
			// under a comma-grouping culture.
			_objectRewardList[i].SendMessage("SetText",string.Format("{0:n0}",_basic._count));
			++i;
		}

		// 애니메이션 클립명
		foreach(AnimationState _state in _animation)
		{
			_animationNameList.Add(_state.clip.name);
		}	

		Init();
	}

	public override void Init()
	{
		base.Init();
	}

	// 보상 뷰어 로드
	GameObject GetViewer(int _type)
	{
		// Loads lazily: the first request for a type instantiates its prefab under the card
		// parent, and later calls return the cached object. Returns null when interface prefabs
		// are unavailable or the type has no name in _stringItemViewerName.
		if (_objectViewer[_type] == null)
		{
			if (GameUtil.InterfacePrefabs() == null)
			{
				return null;
			}

			if (_stringItemViewerName[_type] != string.Empty)
			{
				_objectViewer[_type] = GameUtil.GetPrefabs("Prefabs/ViewerGUI/"+_stringItemViewerName[_type],_transformCardParent);
				// Each new viewer is placed 20 units below the parent and scaled to 90% in x and
				// y.
				_objectViewer[_type].transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);	
				_objectViewer[_type].transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);	
			}
		}

		return _objectViewer[_type];
	}

	// 앱포커스가 되면 버튼 갱신
	void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			StartCoroutine("AfterApplicationPause");
		}
	}

	IEnumerator AfterApplicationPause()
	{
		// Waits one frame after resume before re-reading the retention count and remaining time.
		yield return null;
		SetButton();
	}
		
	void OnEnable()
	{			
		// 검은색 화면 언로드
		BlackScene.instance.SetFadeOut(null);

		// 모델링 처음 위치 설정
		_transNpc.localPosition = _defaultNpcPos;

		// The button is hidden first, and SetButton makes it active again after choosing its text
		// and sprite.
		_objectRouletteButton.SetActive(false);
		SetButton();
		StartCoroutine("StartEnableEnvent");
		// Clears the spin flag so the close and click handlers respond on a fresh open.
		FestivalManager.Instance.IsRouletteEvent = false;
	}

	void OnDisable()
	{			
		// When LoadingManager.IsNotChangeLevel() is true, the owner, position, result card and
		// back-button state are all left as they were.
		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}

		// 부모참조 초기화 
		_objectOwner = null;

		// 위치를 원점으로
		transform.localPosition = Vector3.zero;

		// 결과창 비활성화
		_objectCardParent.SetActive(false);

		// 백버튼 블락 해제
		if (BackButtonManager.IsBackButtonBlock())
		{
			BackButtonManager.BackButtonBlock(false);
		}
	}
		
	public override void OnClose()
	{
		// 미니게임 연출중이면 리턴
		if (FestivalManager.Instance.IsRouletteEvent)
		{
			return;
		}
		// The owner is told first, then the base close runs; the whole close is refused while a
		// spin is in progress.
		_objectOwner.SendMessage("OnClose");
		base.OnClose();
	}

	// 남은시간 갱신
	void SetButton()
	{
		// Picks one of three button states. Spins left with no wait shows text 1583 and the point
		// sprite. Spins left with a wait pending shows the normal sprite and a countdown. No spins
		// left shows text 1584. The free-count label appears only when spins remain.
		_objectFreeCount.SetActive(false);
		_objectRouletteButton.SetActive(true);

		// 보상확률에 대한 1회이상 돌릴수 있는지, 시간을 체크한다.
		if (UserDataManager.DailyData.GetTimeRetentionCount() > 0)
		{
			_objectFreeCount.SetActive(true);
			_objectFreeCount.SendMessage("SetText", string.Format("{0} : {1}",LocalTextData.GetLocalText(1582),UserDataManager.DailyData.GetTimeRetentionCount()));

			if (UserDataManager.DailyData.GetTimeRetentionRemainSeconds() == 0)
			{
				_labelButtonTitle.text = LocalTextData.GetLocalText(1583);
				_objectRouletteButton.SendMessage("ChangeSpriteByName",_buttonPointName);
			}
			else
			{
				_objectRouletteButton.SendMessage("ChangeSpriteByName",_buttonNormalName);
				// Stopping first keeps a single countdown running when SetButton is called again,
				// as it is on enable, on resume and after each spin.
				StopCoroutine("CheckRemainSecProcess");
				StartCoroutine("CheckRemainSecProcess",UserDataManager.DailyData.GetTimeRetentionRemainSeconds());
			}
		}
		else
		{
			_labelButtonTitle.text = LocalTextData.GetLocalText(1584);
			_objectRouletteButton.SendMessage("ChangeSpriteByName",_buttonNormalName);
		}
	}

	/// <summary>
	/// Counts down locally by subtracting the length of each wait; on resume SetButton restarts it
	/// from the server value.
	/// </summary>
	IEnumerator CheckRemainSecProcess(int _seconds)
	{
		System.Text.StringBuilder _sb = new System.Text.StringBuilder();
		// The delay only changes in the under-one-hour branches, so day and hour displays keep
		// whatever delay was last set, starting at one second.
		float _delaySec = 1.0f;
		
		while(true)
		{
			_sb.Length = 0;

			// 일수 있으면 일만
			int _remainDay = GameUtil.GetRemainDay(_seconds);
			if (_remainDay > 0)
			{
				_sb.Append(_remainDay.ToString()).Append(LocalTextData.GetLocalText(11));
			}
			else
			{
				int _remainHour = GameUtil.GetRemainHour(_seconds);
				int _remainMin = GameUtil.GetRemainMin(_seconds);
				
				if (_remainHour == 0)
				{
					// Under one minute the label shows text 1418 and ticks every second; with
					// minutes left but no hours it ticks every 10 seconds.
					if (_remainMin == 0)
					{				
						_sb.Append(LocalTextData.GetLocalText(1418));
						_delaySec = 1.0f;
					}
					else
					{				
						_sb.Append(_remainMin.ToString()).Append(LocalTextData.GetLocalText(9));
						_delaySec = 10.0f;
					}
				}
				else
				{
					_sb.Append(_remainHour.ToString()).Append(LocalTextData.GetLocalText(10)).Append(" ");
					_sb.Append(_remainMin.ToString()).Append(LocalTextData.GetLocalText(9));
				}
			}

			_labelButtonTitle.text = _sb.ToString();

			// The zero check runs after the label is written, so the final text is shown before
			// SetButton re-reads the daily data and this loop ends.
			if (_seconds == 0)
			{
				SetButton();
				break;
			}

			yield return new WaitForSeconds(_delaySec);
			// Seconds drop by the whole delay and clamp at zero. For example, 7 seconds left with
			// a 10-second delay becomes 0, giving one more pass that reaches the exit above.
			_seconds = Mathf.Max(0,_seconds-(int)_delaySec);
		}
	}

	public void OnClickRouletteButton()
	{
		// 룰렛돌리기 버튼을 누름. 미니 게임이 구동중이라면 불가능하다.
		if (FestivalManager.Instance.IsRouletteEvent)
		{
			return;
		}

		// 보상확률에 대한 1회이상 돌릴수 있는지, 시간을 체크한다.
		if (UserDataManager.DailyData.GetTimeRetentionCount() > 0 && UserDataManager.DailyData.GetTimeRetentionRemainSeconds() == 0)
		{
			WebServerModule.instance.Request(new RewardTimeRetention(gameObject, null));
		}
		else
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox",new MessageBoxData(LocalTextData.GetLocalText(1588),null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
		}
	}

	// 보상 확률에 대한 요청 성공
	public void OnCompleteRewardTimeRetention(int _goodsIndex)
	{
		// The flag is raised before anything else, so clicks and close calls arriving during the
		// animation are ignored until SetReulstViewer lowers it.
		FestivalManager.Instance.IsRouletteEvent = true;

		SetButton();
		BackButtonManager.BackButtonBlock(true);

		// The goods index doubles as the index into _animationNameList.
		StartCoroutine("StartResultAnimation",_goodsIndex);
	}

	IEnumerator StartResultAnimation(int _goodsIndex)
	{
		// play animation clip
		_animation.Play(_animationNameList[_goodsIndex]);

		GameUtil.PlayAudio(SoundType.ST_EFFECT,SoundExtendData.Data._uiRouletteWheel);

		// end of playing wait
		while(_animation.isPlaying)
		{
			yield return null;
		}

		GameUtil.PlayAudio(SoundType.ST_EFFECT,SoundExtendData.Data._uiRouletteRewardGet);
		// The wheel may stop before the goods data arrives, for example while a random-box request
		// is still pending, so this waits frame by frame for SetGoodsData or AddResultRandomBox to
		// fill it.
		while(_resultGoodsData == null)
		{
			yield return null;
		}

		// Result Goods Viewer
		SetReulstViewer();
	}

	void SetGoodsData(RandomGoodsBasic _goods)
	{
		// Cleared first so StartResultAnimation keeps waiting until data for this spin is set.
		_resultGoodsData = null;

		// A random box won on the wheel is opened at once: the box is looked up in inventory by
		// code and a use request is sent, whose result AddResultRandomBox stores.
		if (_goods._type == (int)ElementType.ET_RANDOM_BOX)
		{
			// wait process
			ItemInvenBasic _iteminfo = ItemInvenManager.GetItemInvenByCode(_goods._code,0);
			if (_iteminfo == null)
			{
				// With no inventory entry, the running coroutines, including the result wait, are
				// stopped and the window is asked to close.
				GameUtil.Log("SetGoodsData  ItemInvenBasic is null !!");
				// 네트워크 타임아웃 체크중인 코루틴 정지
				StopAllCoroutines();
				// 윈도우 지우기
				OnRouletteWindowClose();
				return;
			}
			
			// 요청 ,, 드랍이 몇개든 공짜로 다준다.
			WebServerModule.instance.Request(new ItemInvenRandomBoxUse(_iteminfo, gameObject, null));
		}
		else
		{
			_resultGoodsData = _goods;
		}
	}

	void AddResultRandomBox(RandomGoodsBasic _goods)
	{
		_resultGoodsData = _goods;
	}

	void SetReulstViewer()
	{
		CreateViewer(_resultGoodsData);
		FestivalManager.Instance.IsRouletteEvent = false;
		BackButtonManager.BackButtonBlock(false);
		// The type is narrowed through byte before the enum cast, the same conversion CreateViewer
		// uses.
		SoundManager.instance.PlayElementAcquireEffectSound((ElementType)(byte)_resultGoodsData._type,_resultGoodsData._code,_resultGoodsData._count);
	}

	// 보상 받기 예외 처리
	public void ExceptionRewardTimeRetentionResult()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox",new MessageBoxData(LocalTextData.GetLocalText(1588),null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
	}

	private void CreateViewer(RandomGoodsBasic _basic)
	{
		// The caption stays empty for costume, soul item and any type not handled in the switch,
		// and SetText still receives it.
		string _strOutput = string.Empty;
		_objectCardParent.SetActive(true);
		// Subtracts the window's own offset from the card parent's original local position; OnDisable
		// resets the window to the origin.
		_transformCardParent.localPosition = new Vector3(_cardParentDefaultPos.x-transform.localPosition.x,_cardParentDefaultPos.y-transform.localPosition.y,_cardParentDefaultPos.z-transform.localPosition.z);

		// Every cached viewer is hidden so that only the one picked below is visible.
		for (int i= 0 ; i < _objectViewer.Length ; ++i)
		{
			if (_objectViewer[i] == null)
			{
				continue;
			}
			_objectViewer[i].SetActive(false);
		}

		GameObject _getObject = null;

		// Each case looks up the goods' table data and, if the lookup fails, returns early,
		// leaving the card active with its text unchanged. Captions fill template text: @ becomes
		// the name and # the count.
		switch((ElementType)(byte)_basic._type)
		{
		case ElementType.ET_COSTUME:

			CostumeBasic _costume = CostumeData.GetCostumeBasicByCostumeCode(_basic._code);
			if (_costume == null)
			{
				GameUtil.Log("_costumeBasic null : "+_basic._code);
				return;
			}				

			_getObject = GetViewer((int)ElementType.ET_COSTUME);
			_getObject.SetActive(true);							
			_getObject.SendMessage("SetCharaterImage",(CostumeBasic)_costume);
			break;					
			
		case ElementType.ET_CHAR :				

			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_basic._code);						
			if (_charBasic == null)
			{
				GameUtil.Log("_charBasic null :"+_basic._code);
				return;
			}	

			_strOutput = LocalTextData.GetLocalText(1587);
			_strOutput = _strOutput.Replace("@",_charBasic._name);
			// For characters the x# token is removed, so no count is shown.
			_strOutput = _strOutput.Replace("x#",string.Empty);
			
			_getObject = GetViewer((int)_basic._type);
			_getObject.SetActive(true);
			_getObject.SendMessage("SetViewerType",GameUtil.ParseInt(ItemViewerState.INVENVIEW));
			_getObject.SendMessage("SetOtherCharBasic",(CharBasic)_charBasic);
			break;			
			
		case ElementType.ET_EQUIP :
			EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_basic._code);					
			
			if (_equipmentBasic == null)
			{
				GameUtil.Log("_equipmentBasic null :"+_basic._code);
				return;								
			}
			
			_strOutput = LocalTextData.GetLocalText(1587);
			_strOutput = _strOutput.Replace("@",_equipmentBasic._mainBasic._name);
			// Equipment drops the # token without a count.
			_strOutput = _strOutput.Replace("#",string.Empty);
			
			_getObject = GetViewer((int)_basic._type);
			_getObject.SetActive(true);
			_getObject.SendMessage("SetEquipmentBasic",(EquipmentBasic)_equipmentBasic);				
			break;
			
			
		case ElementType.ET_RANDOM_BOX:		
			RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_basic._code);
			if (_randomBoxBasic == null)
			{
				GameUtil.Log("_randomBoxBasic null :"+_basic._code);
				return;
			}		
			
			// Random boxes use template 1586 instead of 1587.
			_strOutput = LocalTextData.GetLocalText(1586);
			_strOutput = _strOutput.Replace("@",_randomBoxBasic._nameNoneBB);
			_strOutput = _strOutput.Replace("#",_basic._count.ToString());
			
			_getObject = GetViewer((int)_basic._type);
			_getObject.SetActive(true);
			_getObject.SendMessage("SetRandomBoxBasic",(RandomBoxBasic)_randomBoxBasic);
			break;
			
		case ElementType.ET_RESOURCES:
			ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic._code);
			if (_resourcesBasic == null)
			{
				GameUtil.Log("_resourcesBasic null :"+_basic._code);
				return;
			}		
			
			_strOutput = LocalTextData.GetLocalText(1587);
			_strOutput = _strOutput.Replace("@",_resourcesBasic._nameNoneBB);
			_strOutput = _strOutput.Replace("#",_basic._count.ToString());
			
			_getObject = GetViewer((int)_basic._type);
			_getObject.SetActive(true);
			_getObject.SendMessage("SetResourcesBasic",(ResourcesBasic)_resourcesBasic);
			_getObject.SendMessage("SetItemCount",_basic._count);
			break;

		case ElementType.ET_SOUL_ITEM:
			SoulItemExtendsData _soulItemExtend = new SoulItemExtendsData(_basic._code);
			if (_soulItemExtend.GetBasic() == null)
			{
				GameUtil.Log("_soulItemBasic null : "+_basic._code);
				return;
			}				
			_getObject = GetViewer((int)ElementType.ET_SOUL_ITEM);
			_getObject.SetActive(true);							
			_getObject.SendMessage("SetSoulItemExtendData",_soulItemExtend);
			break;

		// All currency-like types share the ET_GOLD viewer; the actual type travels in
		// CurrencyIconData together with the count.
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
		// 그 외에는 재화
			_strOutput = LocalTextData.GetLocalText(1587);
			_strOutput = _strOutput.Replace("@",LocalTextData.GetCurrencyNameNoneBB(_basic._type));
			_strOutput = _strOutput.Replace("#",_basic._count.ToString());
			
			_getObject = GetViewer((int)ElementType.ET_GOLD);
			_getObject.SetActive(true);
			_getObject.SendMessage("SetCurrencyData",new CurrencyIconData(_basic._type, _basic._count));
			break;
		}

		_objectCardParent.SendMessage("SetText",_strOutput);
	}

	/// <summary>
	/// Called by RouletteRewardIcon with its 1-based index. Opens the shared card viewer for that
	/// reward, and does nothing while a spin runs or when FindObjectManager has no instance.
	/// </summary>
	void SelectRewardIcon(int _unidex)
	{
		// 미니게임 연출중이면 리턴
		if (FestivalManager.Instance.IsRouletteEvent)
		{
			return;
		}

		TimeRetentionRewardBasic _basic = TimeRetentionData.Data.GetRewardBasicByIndex(_unidex);
		if (FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_basic._type, _basic._code, _basic._count, 0u, 0u, null, null, "OnCompleteClose", false, 0));
		}
	}

	public void OnRouletteWindowClose()
	{
		// 미니게임 연출중이면 리턴
		if (FestivalManager.Instance.IsRouletteEvent)
		{
			return;
		}
		// Sending OnClose to the window's own GameObject reaches the OnClose override, which
		// applies the same spin check again.
		gameObject.SendMessage("OnClose");
	}

	IEnumerator StartEnableEnvent()
	{
		// 윈도우가 뜰때 딜레이
		yield return new WaitForSeconds(0.15f); // BlackScene 에서 페이드아웃 0.15
		
		float _time = 0.0f;
		float _npcX = 0.0f;
		
		while(true)
		{
			_time+= Time.deltaTime;
			
			if (_time > _moveSec)
			{
				break;
			}
			
			// Eases out with a sine curve, rate = sin(t / _moveSec × π/2). With _moveSec = 1 and t
			// = 0.5, the NPC is about 70.7% of the way. Only x is interpolated; y and z keep their
			// current values.
			float _rate = Mathf.Sin((_time / _moveSec)*Mathf.PI/2.0f);
			
			_npcX = _defaultNpcPos.x + (_targetNpcPos.x - _defaultNpcPos.x) * _rate;
			_transNpc.localPosition = new Vector3(_npcX,_transNpc.localPosition.y,_transNpc.localPosition.z);
			
			yield return null;
		}
		
		// The loop exits as soon as elapsed time passes _moveSec, so the final pose is set
		// directly here, and y and z also jump to the target.
		_transNpc.localPosition = _targetNpcPos;

		// 돌리기 버튼 쪽으로 모델링을 바라보게
		GameUtil.ReverseZPosByTranform(_transNpc);
	}
}
