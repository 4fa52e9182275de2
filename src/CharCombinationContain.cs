/*
 * Runs a character combination screen: the player picks a target combination, fills its material
 * slots with owned characters or relies on item resources, and confirms to send a combination
 * request. Control moves by SendMessage between this component and the inventory, target icon,
 * currency button and slot icons, which call back into OnSelectTarget, OnSelectStuff and the
 * unselect handlers. _targetIndex, _selectCombinationBasic, _stuffIndexList and _stuffMaxCount are
 * shared by selection, by the checks in OnCombinationClick and by the request in OnMsgOk.
 * OnCompleteEventDateRequest resets all of it and is reached from CurrentSelectIndex, from
 * OnCompleteGrowEffect and after the event-date request in ErrorMsgBox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class CharCombinationContain : MonoBehaviour
{
	public GameObject	_objectGrowEffectWindow = null;
	public GameObject	_objectGetCharPlaceWindow = null;
	public GameObject	_objectInventory = null;	
	public GameObject	_objectCharSimpleWindow = null;

	public UILabel		_labelHighTitle;
	public UILabel		_labelMidleTitle;
	public UILabel		_labelTargetText;
	public UILabel		_stuffInventoryTitle;

	public GameObject	_targetIconObject = null;	

	public Transform					_transformTargetIcon;	
	/// <summary>
	/// Material slot icons; slot j shows entry j of the combination's material code list, and
	/// MoveStuffProcess activates only the first _stuffMaxCount of them.
	/// </summary>
	public GameObject[]					_objectStuffIconList;
	/// <summary>
	/// Inventory indices of the chosen material characters; OnSelectStuff keeps it at most
	/// _stuffMaxCount long and never holds two characters with the same unique code.
	/// </summary>
	List<uint>							_stuffIndexList = new List<uint>();
	public GameObject					_objectTitle1;
	public GameObject					_objectTitle2;
	public GameObject					_objectCombinationInven;
	public GameObject					_objectCombinationTable;
	public GameObject					_objectInfoIcon;
	public GameObject					_objectCurrency;
	public GameObject					_objectTutorialButton;	

	/// <summary>
	/// Slide time target for slot icons; StuffMovingEvent advances its clock at twice real time, so
	/// a slide ends after about half this, while DisableStuffProcess waits the full value before
	/// hiding.
	/// </summary>
	float								_stuffMovingSec = 0.2f;
	float								_maxYpos = 85f;

	uint								_targetIndex;
	private CombinationBasic			_selectCombinationBasic;
	List<CharGrowthResource>			_requireResourceList;
	/// <summary>
	/// Number of material characters required; InitStuffList sets it to zero and only
	/// character-material combinations raise it, so for resource combinations the slot-count check
	/// in OnCombinationClick passes with an empty list.
	/// </summary>
	int									_stuffMaxCount;
	int									_requireGold;
	GrowInvenState						_growInvenState;
	/// <summary>
	/// Selected combination tab; 1 changes the tutorial group and titles, and the value is passed
	/// to the inventory on every initialisation.
	/// </summary>
	int									_selectCombinationType = 0;

	public Transform					_currencyParent;
	public UILabel						_labelCombinationTitle;

	private void Awake()
	{
		// Builds a currency button under _currencyParent at unit scale and zero offset, and makes
		// this object the target icon's event trigger so that its callbacks arrive here.
		GameObject obj = GameObject.Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.parent = _currencyParent;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.SetActive(true);

		obj.SendMessage("SetCurrencyElementType", GameUtil.ParseInt( 7 ) );

		_targetIconObject.SendMessage("SetEventTrigger", gameObject);
	}
	// 선택된 조합 타입을 가져온다 ;;
	public int GetCurrentSelectCombinationType()
	{	
		return _selectCombinationType;
	}



	private void OnDisable()
	{
		// Returns early without cleanup when LoadingManager.IsNotChangeLevel() is true; otherwise
		// running slides are stopped and every slot icon is hidden, so the next show starts with
		// no slots.
		if( LoadingManager.IsNotChangeLevel() )
			return;

		StopAllCoroutines();
		for (int i = 0; i < _objectStuffIconList.Length; i++)
		{
			if (_objectStuffIconList[i].activeSelf)
			{
				_objectStuffIconList[i].SetActive(false);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	// global event
	//---------------------------------------------------------------------------------------------------
	void OnMoveScreenOut()
	{
	}

	void OnMoveScreenIn()
	{
		// Pushes the current combination's gold cost to the currency button again, only while that
		// button is active in the hierarchy.
		if (_objectCurrency.activeInHierarchy)
			_objectCurrency.SendMessage("SetCurrencyGold", _requireGold);
	}

	//---------------------------------------------------------------------------------------------------
	// local event
	//---------------------------------------------------------------------------------------------------
	void CurrentSelectIndex(int _index)
	{
		_selectCombinationType = _index;

		// Stops any slot slide still running before the full reset below repositions and rehides
		// the slots.
		StopAllCoroutines();
		OnCompleteEventDateRequest();
	}

	void OnCompleteEventDateRequest()
	{
		if( _objectTutorialButton )
		{
			// The button is switched off and on again, which in Unity raises its disable and
			// enable events, before it receives group 15, or 51 for tab 1.
			_objectTutorialButton.SetActive(false);
			int groupNumber = 15;

			if( _selectCombinationType == 1 )
				groupNumber = 51;

			_objectTutorialButton.SetActive( true );
			_objectTutorialButton.SendMessage( "SetGroupNumber", groupNumber );
		}
		_transformTargetIcon.localPosition = new Vector3(0f, _maxYpos, 0f);

		_objectInfoIcon.SetActive(false);
		_objectInventory.SetActive(true);		
		_objectCombinationInven.SetActive(true);
		_objectCombinationTable.SetActive(true);		
		_objectTitle1.SetActive(true);
		_objectTitle2.SetActive(true);
		_targetIconObject.SetActive(true);
		_objectCurrency.SetActive(true);	

		// The currency button doubles as the confirm button: clicking it calls OnCombinationClick
		// on this object.
		_objectCurrency.SendMessage("Initialize", GameUtil.ParseInt( 4 ));
		_objectCurrency.SendMessage("SetEventTrigger", gameObject);
		_objectCurrency.SendMessage("SetEventFunction", "OnCombinationClick");

		// OnSelectTarget(0) must run before InitStuffList: it clears _selectCombinationBasic, so
		// the UpdateStuffIconList call inside InitStuffList takes its hide-all branch.
		_requireResourceList = null;
		_targetIndex = 0;
		_stuffMaxCount = 0;
		OnSelectTarget(0);
		InitStuffList();

		if (_selectCombinationType == 1)
		{
			_labelHighTitle.text = LocalTextData.GetLocalText(2839);
			_labelCombinationTitle.text = LocalTextData.GetLocalText(1637);
		}
		else
		{
			_labelHighTitle.text = LocalTextData.GetLocalText(1416);
			_labelCombinationTitle.text = LocalTextData.GetLocalText(1652);
		}
		
		// The inventory is told its trigger before initialising for the tab, and SetState runs
		// last so the inventory receives the target-select state after its rebuild.
		_objectInventory.SendMessage("SetEventTrigger", gameObject);
		_objectInventory.SendMessage("InitializeInventory", _selectCombinationType);

		SetState(GrowInvenState.GIS_TARGET_SELECT);
	}

	void LoadingComplete()
	{

	}

	void ReserveSelectTargetIndex(uint _index)
	{
	}

	/// <summary>
	/// Index 0 clears the selection and slides the slots back; a nonzero index is looked up, and an
	/// unknown one returns without refreshing the inventory grid. Character-material combinations
	/// open _stuffMaxCount slots, while item-resource ones show their resource list on the currency
	/// button.
	/// </summary>
	void OnSelectTarget(uint _index)
	{
		if (_index != 0)
		{
			CombinationBasic combinationBasic = CharCombinationData.GetCombinationBasicByIndex(_index);
			if (combinationBasic != null)
			{
				_selectCombinationBasic = combinationBasic;
				// The target icon and _selectCombinationBasic are set before the event check, so a
				// failed check leaves them pointing at the event combination until the reset that
				// ErrorMsgBox triggers.
				OnPrepareSelectTarget(_index);
				if (_selectCombinationBasic.GetEventType() == CombinationType.CT_EVENT)
				{
					// An event combination whose event is no longer active shows message 1420 and
					// requests fresh event dates, and their completion resets the whole screen.
					if (false == EventDateManager.IsEventCheckByTypeAndCode(1, _selectCombinationBasic._index))
					{
						ErrorMsgBox(2);
						return;
					}
				}
				_requireGold = _selectCombinationBasic._combinationGold;

				//소모 재료가 캐릭터일 경우가 있다
				if (_selectCombinationBasic.IsResourceByChar())
				{
					_stuffMaxCount = _selectCombinationBasic.GetMaterialCharCount();
					_objectCurrency.SendMessage("SetCurrencyResourceIconDisable");
					MoveStuffProcess(_stuffMaxCount);
				}
				else
				{
					_requireResourceList = _selectCombinationBasic.GetResourceList();
					_objectCurrency.SendMessage("SetCurrencyResource", _requireResourceList);
				}
				_objectCurrency.SendMessage("SetCurrencyGold", _requireGold);
				SetState(GrowInvenState.GIS_STUFF_SELECT);
			}
			else
			{
				return;
			}
		}
		else
		{
			_selectCombinationBasic = null;
			OnPrepareSelectTarget(0);
			SetState(GrowInvenState.GIS_TARGET_SELECT);
			StartCoroutine("DisableStuffProcess");
		}
		_objectInventory.SendMessage("UpdateGridItem");
	}

	void OnPrepareSelectTarget(uint _index)
	{
		_targetIndex = _index;
		// Focus is put on the target icon only when nothing is selected, inviting the player to
		// pick a target.
		_targetIconObject.SendMessage("SetMainCombinationByIndex", _targetIndex);
		if (_targetIndex > 0)
			_targetIconObject.SendMessage("SetFocus", false);
		else
			_targetIconObject.SendMessage("SetFocus", true);
	}

	void InitStuffList()
	{
		_stuffMaxCount = 0;
		_stuffIndexList.Clear();
		UpdateStuffIconList();
	}

	/// <summary>
	/// Candidates are rejected in this order: leader character, member of a duel deck, a new star
	/// duel deck or a guild defence deck, then a character placed in the territory; each rejection
	/// shows a timed message and has the inventory undo its own selection and redraw. The deck
	/// lookups return -1 when the character is in no such deck.
	/// </summary>
	void OnSelectStuff(uint _uniqueIndex)
	{
		if (_uniqueIndex == UserDataManager.UserData.GetLeaderChar())
		{
			// 메세지 창 출력
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1006), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

			//선택을 취소한다 ;;
			_objectInventory.SendMessage("OnUnSelectStuff", _uniqueIndex);
			_objectInventory.SendMessage("UpdateGridItem");

			return;
		}

		if (CharDeckManager.GetDuelDeckArrayByInvenIndex(_uniqueIndex) != -1)
		{
			// 메세지 창 출력
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2349), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

			//선택을 취소한다 ;;
			_objectInventory.SendMessage("OnUnSelectStuff", _uniqueIndex);
			_objectInventory.SendMessage("UpdateGridItem");

			return;
		}

		if (CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_uniqueIndex) != -1)
		{
			// 메세지 창 출력
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2860), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

			//선택을 취소한다 ;;
			_objectInventory.SendMessage("OnUnSelectStuff", _uniqueIndex);
			_objectInventory.SendMessage("UpdateGridItem");

			return;
		}

		if (CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_uniqueIndex) != -1)
		{
			// 메세지 창 출력
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2993), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

			//선택을 취소한다 ;;
			_objectInventory.SendMessage("OnUnSelectStuff", _uniqueIndex);
			_objectInventory.SendMessage("UpdateGridItem");

			return;
		}

		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_uniqueIndex);

		//영지에 있는 캐릭터 ;;
		if( charInven.IsTerritory() )
		{
			// 메세지 창 출력
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2063), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

			//선택을 취소한다 ;;
			_objectInventory.SendMessage("OnUnSelectStuff", _uniqueIndex);
			_objectInventory.SendMessage("UpdateGridItem");

			return;
		}

		// 같은 캐릭터의 또 선택할 수 없도록 예외처리를 한다 ;;
		for( int i=0; i<_stuffIndexList.Count; ++i )
		{
			CharInvenBasic currCharInven = CharInvenManager.GetCharInvenByIndex( _stuffIndexList[i] );

			if( currCharInven.GetUniqueCode() == charInven.GetUniqueCode() )
			{
				_objectInventory.SendMessage("OnUnSelectStuff", _uniqueIndex);
				_objectInventory.SendMessage("UpdateGridItem");
				return;
			}
		}

		// When every slot is already filled the list stays unchanged and only the inventory's
		// selection is undone.
		if (_stuffIndexList.Count >= _stuffMaxCount)
		{
			_objectInventory.SendMessage("OnUnSelectStuff", _uniqueIndex);
		}
		else
		{
			_stuffIndexList.Add(_uniqueIndex);
		}
		_objectInventory.SendMessage("UpdateGridItem");
		UpdateStuffIconList();
	}

	void OnUnSelectTarget(uint _uniqueIndex)
	{
		// Clears the target, empties the material list and rebuilds the inventory for the current
		// tab.
		OnSelectTarget(0);
		InitStuffList();
		_objectInventory.SendMessage("InitializeInventory", _selectCombinationType);
	}

	void OnUnSelectStuff(uint _uniqueIndex)
	{
		// The inventory is told to deselect only when the index is in the list; Remove then takes
		// out its single occurrence.
		for (int i = 0; i < _stuffIndexList.Count; i++)
		{
			if (_stuffIndexList[i] == _uniqueIndex)
			{
				_objectInventory.SendMessage("OnUnSelectStuff", _stuffIndexList[i]);
				_objectInventory.SendMessage("UpdateGridItem");
				break;
			}
		}
		if (_stuffIndexList.Contains(_uniqueIndex))
		{
			_stuffIndexList.Remove(_uniqueIndex);
		}

		UpdateStuffIconList();
	}

	void SetState(GrowInvenState _state)
	{
		_growInvenState = _state;

		// Target-select hides the info icon, shows the inventory prompt text and reinitialises the
		// currency button; stuff-select needs a non-null _selectCombinationBasic and shows a
		// prompt only for character materials.
		if (_growInvenState == GrowInvenState.GIS_TARGET_SELECT)
		{
			_objectInfoIcon.SetActive(false);
			_stuffInventoryTitle.text = LocalTextData.GetLocalText(2059);

			if (!_objectCurrency.activeInHierarchy)
			{
				_objectCurrency.SetActive(true);
			}
			_objectCurrency.SendMessage("Initialize", GameUtil.ParseInt( 4 ));
		}
		else if (_growInvenState == GrowInvenState.GIS_STUFF_SELECT)
		{
			_objectInfoIcon.SetActive(true);
			_stuffInventoryTitle.text = string.Empty;
			if (_selectCombinationBasic.IsResourceByChar())
			{
				_stuffInventoryTitle.text = LocalTextData.GetLocalText(10158);
			}

			if (!_objectCurrency.activeInHierarchy)
			{
				_objectCurrency.SetActive(true);
			}
		}

		UpdateStuffIconList();
		// Slots are refreshed before the inventory learns the new state.
		_objectInventory.SendMessage("SetGrowInvenState", _growInvenState);
	}

	void UpdateStuffIconList()
	{
		// 일단 모두 비활성화
		if (_selectCombinationBasic == null || !_selectCombinationBasic.IsResourceByChar())
		{
			for (int j = 0; j < _objectStuffIconList.Length; ++j)
				_objectStuffIconList[j].SetActive(false);
			return;
		}
		bool includeWarning = false;

		List<int> charCodeList = _selectCombinationBasic.GetMaterialCharCodeList();

		for (int j = 0; j < _objectStuffIconList.Length; ++j)
		{
			// Only slots activated by MoveStuffProcess are filled, and charCodeList must have an
			// entry for each of them.
			if (!_objectStuffIconList[j].activeInHierarchy)
				continue;

			CharInvenBasic findCharInven = null;
			for (int i = 0; i < _stuffIndexList.Count; ++i)
			{
				CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_stuffIndexList[i]);
				if (charInven == null) continue;
				if (charInven.GetCharBasic() == null) continue;
				// A slot's material code divided by ten is compared with a chosen character's
				// unique code; for example code 12345 matches unique code 1234, and entries that
				// are null or have no basic data are skipped.
				if ( (charCodeList[j] / 10) == charInven.GetUniqueCode())
				{
					findCharInven = charInven;
					break;
				}
			}

			// 선택된 애가 유효한가 ;;
			if (findCharInven != null)
			{
				// 이미지를 대체하는 것이기 때문에 다음 코드를 실행해야 한다 ;;
				_objectStuffIconList[j].SendMessage("SetEventTrigger", gameObject);
				// A matching chosen character replaces the placeholder image; otherwise the slot
				// shows the required code, so filled and empty slots can be told apart.
				_objectStuffIconList[j].SendMessage("SetStuffCombinationByInvenBasic", findCharInven);
				_objectStuffIconList[j].SendMessage("SetIncludeWarning", includeWarning);
			}
			else
			{
				_objectStuffIconList[j].SendMessage("SetEventTrigger", gameObject);
				_objectStuffIconList[j].SendMessage("SetStuffCombinationByCode", charCodeList[j]);
			}
		}
	}

	public void OnCombinationClick()
	{
		string errorMsg = string.Empty;
		// The target must be chosen and every slot filled; a partly filled selection fails here
		// with message 42.
		if (_targetIndex == 0 || _stuffMaxCount != _stuffIndexList.Count)
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(42), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		if (_selectCombinationBasic.IsResourceByChar())
		{
			for (int i = 0; i < _stuffIndexList.Count; ++i)
			{
				CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_stuffIndexList[i]);

				// All materials must be at max level. When charInven is null the "@" in the
				// message is filled with an empty string.
				if (charInven == null || !charInven.IsMaxLevel())
				{
					// 재료로 쓸 캐릭터는 만랩이어야 합니다 ;;
					errorMsg = LocalTextData.GetLocalText(1387);
					errorMsg = errorMsg.Replace("@", charInven != null ? charInven.GetGrowthInfo()._maxLevel.ToString() : string.Empty);
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(errorMsg, null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					return;
				}
			}
		}
		else
		{
			for (int i = 0; i < _requireResourceList.Count; ++i)
			{
				CharGrowthResource require = _requireResourceList[i];

				ItemInvenBasic inven = null;

				// The first resource whose item is missing or held in too small a number stops the
				// check; for example needing 5 while holding 3 shows message 218.
				inven = ItemInvenManager.GetItemInvenByCode(require._code, 1);
				if (inven != null)
				{
					if (_requireResourceList[i]._count <= inven.GetCount())
						continue;
				}
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(218), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}
		}
		// Short gold opens a shop prompt on its gold tab rather than a plain message.
		if (_requireGold > UserDataManager.UserData.GetGold())
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
			return;
		}

		if( _selectCombinationBasic.IsResourceByChar() )
		{
			for( int i=0; i<_stuffIndexList.Count; ++i )
			{
				CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex( _stuffIndexList[i] );

				// At most one warning line is prepended, whichever material first appears in the
				// warning list.
				if( charInven != null && charInven.IsIncludeWarningList( false ) )
				{
					string str = LocalTextData.GetLocalText( 2295 );
					errorMsg += string.Format( "{0}\n" , str );
					break;
				}
			}
		}

		errorMsg += LocalTextData.GetLocalText(229);
		// The replace runs over the whole message, so an "@" in the prepended warning line would
		// be replaced too.
		errorMsg = errorMsg.Replace("@", LocalTextData.GetLocalText(1414));
		if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(errorMsg, gameObject, MsgBoxType.MSG_YESNO, 0f, 2188, 1693));
	}

	void OnMsgOk()
	{
		// Sends the target combination index with the chosen inventory indices, with
		// OnCompleteCombination as the completion callback.
		WebServerModule.instance.Request(new CharCombinationRequest(_targetIndex, _stuffIndexList, gameObject, OnCompleteCombination));
	}

	void OnMsgX()
	{

	}

	void CombinationResultInvenIndex(uint _invenIndex)
	{
		// Overwrites _targetIndex, which held a combination index, with an inventory index;
		// OnCompleteCombination looks it up in CharInvenManager as a character.
		_targetIndex = _invenIndex;
	}

	void OnCompleteCombination()
	{
		// Shows the grow effect for the resulting character and hides titles and currency; the
		// effect window calls OnCompleteGrowEffect on this object, which resets the screen.
		CharInvenBasic comChar = CharInvenManager.GetCharInvenByIndex(_targetIndex);

		if (comChar != null)
		{
			_objectGrowEffectWindow.SetActive(true);
			_objectGrowEffectWindow.SendMessage("SetEventTrigger", gameObject);
			_objectGrowEffectWindow.SendMessage("SetGrowEffectWindow", new GrowEffectWindowData(4, comChar.GetCode(), 0f, 0f, 0f, 0f));
		}
		else
		{
			GameUtil.Log("CharCombinationContain ProcessCombinationEvent CharInvenBasic is null");
		}

		_objectTitle1.SetActive(false);
		_objectTitle2.SetActive(false);
		_objectCurrency.SetActive(false);
	}

	void OnCompleteGrowEffect()
	{
		CurrentSelectIndex(_selectCombinationType);
	}

	IEnumerator StuffMovingEvent(Transform _trans, Vector3 _tPos, Vector3 _tScale)
	{
		float currentTime = 0f;
		float moveSec = _stuffMovingSec;

		Vector3 _startLeftPos = _trans.localPosition;

		while (true)
		{
			currentTime += Time.deltaTime * 2f;
			if (currentTime >= moveSec)
			{
				_trans.localPosition = _tPos;
				_trans.localScale = _tScale;

				break;
			}
			else
			{
				// Ease-out curve: at progress 0.5, t = 1 - cos(π/4) ≈ 0.293. Scale is blended from
				// Vector3.one, not from the starting scale, and the final frame snaps to the exact
				// target.
				float t = 1.0f - Mathf.Cos((currentTime / moveSec) * (Mathf.PI * 0.5f));
				_trans.localScale = Vector3.one - (Vector3.one - _tScale) * t;
				_trans.localPosition = _startLeftPos - (_startLeftPos - _tPos) * t;
			}
			yield return null;
		}
	}

	void MoveStuffProcess(int _maxCount)
	{
		// Stopping all coroutines also cancels a pending DisableStuffProcess, which would
		// otherwise hide these slots once its wait ends.
		StopAllCoroutines();
		StopCoroutine("StuffMovingEvent");

		// 가운데 정렬을 위한 첫 위치
		// Stuff 이미지간의 간격 = 110.0f
		Vector3 _firstPos = new Vector3(-(110f * 0.5f) * (_maxCount - 1), 0f, 0f);

		for (int i = 0; i < _objectStuffIconList.Length; ++i)
		{
			if (i < _maxCount)
			{
				Transform _trans = _objectStuffIconList[i].transform;
				// Each shown slot starts at the centre at unit scale and slides out to its place.
				_trans.localPosition = Vector3.zero;
				_trans.localScale = Vector3.one;

				_objectStuffIconList[i].SetActive(true);
				StartCoroutine(StuffMovingEvent(_trans, new Vector3(_firstPos.x + (110.0f * i), _firstPos.y, _firstPos.z), Vector3.one));
			}
			else
				_objectStuffIconList[i].SetActive(false);
		}
	}

	IEnumerator DisableStuffProcess()
	{
		StopAllCoroutines();
		StopCoroutine("StuffMovingEvent");

		for (int i = 0; i < _objectStuffIconList.Length; ++i)
		{
			if (_objectStuffIconList[i].activeSelf)
			{
				Transform _trans = _objectStuffIconList[i].transform;
				// Active slots slide back to the centre and are hidden only after the wait, so
				// they vanish at the end of their slide.
				StartCoroutine(StuffMovingEvent(_trans, Vector3.zero, Vector3.one));
			}
		}
		yield return new WaitForSeconds(_stuffMovingSec);

		for (int i = 0; i < _objectStuffIconList.Length; ++i)
		{
			if (_objectStuffIconList[i].activeSelf)
			{
				_objectStuffIconList[i].SetActive(false);
			}
		}
	}

	public void ErrorMsgBox(int _result)
	{
		// 에러 메시지 출력 ;;
		StringBuilder _sb = new StringBuilder();
		_sb.Length = 0;
		// Result 1 shows message 218; result 2 shows message 1420 and requests event dates,
		// resetting the screen when they arrive; any other value shows an empty message.
		if (_result == 1)
		{
			_sb.Append(LocalTextData.GetLocalText(218));
		}
		else if (_result == 2)
		{
			_sb.Append(LocalTextData.GetLocalText(1420));
			WebServerModule.instance.Request(new EventDateRequest(OnCompleteEventDateRequest));
		}

		if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_sb.ToString(), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	void OnSelectStuffCharInfoByCode(int _code)
	{
		CharBasic charBasic = CharInfoData.GetCharBasicByCode(_code);

		// 웹 요청 없이 데이타 셋팅을 한다 ;;
		_objectCharSimpleWindow.SetActive( true );
		// Shows a character the player may not own, built from static data at its maximum level.
		_objectCharSimpleWindow.SendMessage( "SetCharacterSimpleData", new BattleCharData( GameUtil.ConvertSimpleByCharCode( charBasic._code , (short)charBasic._growthInfo._maxLevel , 0 ) ) );
	}

	void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
	{
		CharInvenBasic charBasic = CharInvenManager.GetCharInvenByIndex( _uIndex );

		// An unknown inventory index leaves the window closed.
		if( charBasic == null )
			return;

		// 웹 요청 없이 데이타 셋팅을 한다 ;;
		_objectCharSimpleWindow.SetActive( true );
		_objectCharSimpleWindow.SendMessage( "SetCharacterSimpleData", new BattleCharData( GameUtil.ConvertSimpleByCharInven( charBasic , 0 ) ) );
	}

	void SetCharGetPlaceList(int _code)
	{
		// Opens the window that lists where the given character can be obtained.
		_objectGetCharPlaceWindow.SetActive(true);
		_objectGetCharPlaceWindow.SendMessage("SetCharGetPlaceList", _code);
	}
}
