/*
 * Reads one tracked touch per frame in Update, converts its screen position to a world point and
 * either sends the began, moved or ended event to a hit collider on the "BattleGridItem" layer
 * through SendMessage or, when an ended touch misses, calls OnTouchEnded directly. The
 * OnTouchBegan, OnTouchMoved and OnTouchEnded handlers take a GameGridTouchData and branch on the
 * stored BattleReadyState. In the ready phase they edit the owner's deck: swapping positions,
 * reordering sequence, deck-out and change selection, with a floating drag item following the
 * finger. After BRS_BATTLE_START a touch opens the character tooltip and buff list instead. The
 * three slot fields describe one gesture; touch begin, touch end and cancel each clear them. Other
 * objects set the phase and game flags through SetBattleReadyState, SetBattleTurnStart and
 * SetGameEnd, and the UI windows learn of changes through SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGridTouchManager : MonoBehaviour
{
	public Camera _mainCamera;
	public GameObject _objectBattleReadyExtendWindow;
	public GameObject _objectBattleStartCharTooltip;
	public GameObject _objectBattleStartCharBuffList;
	public GameObject _objectBattleStartWidgetMain;
	private GameObject _objectDragCharItem;						//드래그할 때 생성되는 캐릭터 프리팹
	private Transform _transformDragCharItem;
	private GameGridTouchData _gameGridDragData = null;			//드래그 시작한 그리드 슬롯
	private GameGridTouchData _gameGridDropData = null;			//드래그할 때 선택 중인 그리드 슬롯
	private GameGridTouchData _gameGridBeginData = null;		//터치 시작한 그리드 슬롯
	private bool _gameEnd = false;
	private bool _battleCharTouchStart = false;
	private BattleReadyState _battleReadyState;
	/// <summary>
	/// Zero means no finger is locked. Update then takes the first touch in the list and locks its
	/// id, and resets to zero when no touches remain. A finger whose id really is 0 never stays
	/// locked, so the first listed touch is taken each frame.
	/// </summary>
	private int _touchFingerId = 0;
	/// <summary>
	/// Reference orthographic size. CheckTouchEvent multiplies world touch points by this value
	/// divided by the camera's orthographicSize; for example 320 / 160 = 2 doubles every point
	/// sent.
	/// </summary>
	public float _defaultOrthographic = 320.0f;

    /// <summary>
    /// Loads the drag prefab once and parents it here at the local origin with unit scale and no
    /// rotation, then hides it; later calls only hide it. The drag-begin handlers call SetActive on
    /// _objectDragCharItem without a null check, so this must have run before any drag starts.
    /// </summary>
    void CreateDragItem()
	{
		if (_objectDragCharItem == null)
		{
			_objectDragCharItem = Instantiate(Resources.Load("Prefabs/Play/BattleCharDragItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			_transformDragCharItem = _objectDragCharItem.transform;
			_transformDragCharItem.parent = transform;
			_transformDragCharItem.localScale = Vector3.one;
			_transformDragCharItem.localPosition = Vector3.zero;
			_transformDragCharItem.localRotation = Quaternion.identity;
		}
		_objectDragCharItem.SetActive(false);
	}

	/// <summary>
	/// Every touch handler branches on this value. Entering BRS_BATTLE_START also hides the drag
	/// item, so an open setup drag does not carry into the battle.
	/// </summary>
	void SetBattleReadyState(BattleReadyState _state)
	{
		_battleReadyState = _state;
		if (_battleReadyState == BattleReadyState.BRS_BATTLE_START)
		{
			if (_objectDragCharItem != null)
				_objectDragCharItem.SetActive(false);
		}
	}
	
	/// <summary>
	/// OnTouchBeganByBattleStart ignores touches until this flag is set, and nothing in this class
	/// clears it.
	/// </summary>
	void SetBattleTurnStart()
	{
		_battleCharTouchStart = true;
	}

	/// <summary>
	/// Blocks any further battle-start touches and closes the tooltip and buff list if they are
	/// open.
	/// </summary>
	void SetGameEnd()
	{
		_gameEnd = true;
		OnCloseBattleStartCharDataTooltip();
	}

	void SetEnemyGiveUpGameEnd()
	{
		SetGameEnd();
	}

	/// <summary>
	/// Returns the drag copy carried on the touch data if there is one. Otherwise it looks up the
	/// team's live list by grid index and returns null when the list is missing or the index falls
	/// outside 0..Count-1, which includes the -1 that CheckTouchEvent uses for misses.
	/// </summary>
	BattleCharData GetBattleCharData(GameGridTouchData _touchData)
	{
		if (_touchData.GetBattleDragCharData() != null)
			return _touchData.GetBattleDragCharData();
		List<BattleCharData> battleCharDataList = BattlePlayManager.GetTeamBattleCharList(_touchData.GetTeam());
		if (battleCharDataList == null)
			return null;
		if (_touchData.GetGridIndex() < 0 || _touchData.GetGridIndex() >= battleCharDataList.Count)
			return null;
		return battleCharDataList[_touchData.GetGridIndex()];
	}

	/// <summary>
	/// Hides each panel only if it is shown, then asks the main widget to re-check its title if
	/// that widget is active.
	/// </summary>
	void OnCloseBattleStartCharDataTooltip()
	{
		if (_objectBattleStartCharTooltip.activeInHierarchy)
		{
			_objectBattleStartCharTooltip.SetActive(false);
		}
		if (_objectBattleStartCharBuffList.activeInHierarchy)
		{
			_objectBattleStartCharBuffList.SetActive(false);
		}
		if (_objectBattleStartWidgetMain.activeInHierarchy)
		{
			_objectBattleStartWidgetMain.SendMessage("CheckAbleMainTitle");
		}
	}

	/// <summary>
	/// Refreshes stats and buffs only on the panels that are currently shown.
	/// </summary>
	void OnBattleStartCharTooltipUpdate()
	{
		if (_objectBattleStartCharTooltip.activeInHierarchy)
		{
			_objectBattleStartCharTooltip.SendMessage("StatDataUpdate");
		}
		if (_objectBattleStartCharBuffList.activeInHierarchy)
		{
			_objectBattleStartCharBuffList.SendMessage("BuffListUpdate");
		}
	}

    void OnTouchBegan(GameGridTouchData _touchData)
	{
		// The slot fields are cleared first, so a drag source or drop target left over from an
		// earlier gesture cannot affect this one.
		_gameGridDragData = null;
		_gameGridDropData = null;
		_gameGridBeginData = null;
		if (_battleReadyState == BattleReadyState.BRS_BATTLE_START)
		{
			OnTouchBeganByBattleStart(_touchData);
		}
		else
		{
			OnTouchBeganByBattleReady(_touchData);
		}
	}

	void OnTouchBeganByBattleReady(GameGridTouchData _touchData)
	{
		// While an arena deck save is pending, the gesture is cancelled and no deck edit starts.
		if (BattlePlayManager.IsArena() && ArenaBattleManager.instance.IsDeckSaveRequest == true)
		{
			OnTouchCancel();
			return;
		}
		if (_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT)
        {
            // Deck-out mode reacts only to the owner's slots. If CharDeckOut returns true, the
            // extend window is told which slot left; if it returns false, the disabled sound
            // plays.
            if (_touchData.GetTeam() == BattlePlayManager.GetOwnerTeam())
            {
                BattlePlayData _ownerData = BattlePlayManager.GetPlayData(_touchData.GetTeam());
                if (_ownerData != null)
				{
					if (_ownerData.CharDeckOut(_touchData.GetGridIndex()) == true)
	                    _objectBattleReadyExtendWindow.SendMessage("OnOwnerCharDeckOut", _touchData.GetGridIndex());
					else
						GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
				}
            }
            else
            {
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
            }
        }
		else if (_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_SELECT)
        {
            // An owner slot chooses which deck slot to change. Touching the other side switches
            // the window to BRS_CHAR_CHANGE and then starts an ordinary drag.
            if (_touchData.GetTeam() == BattlePlayManager.GetOwnerTeam())
            {
                _objectBattleReadyExtendWindow.SendMessage("OnChangeDeckCharGridIndex", _touchData.GetGridIndex());
            }
            else
            {
                _objectBattleReadyExtendWindow.SendMessage("ChangeState", BattleReadyState.BRS_CHAR_CHANGE);
                OnDragBeginCharChange(_touchData);
            }
        }
		else if (_battleReadyState == BattleReadyState.BRS_CHAR_SEQUENCE)
        {
            if (_touchData.GetTeam() == BattlePlayManager.GetOwnerTeam())
            {
                // SetNextSequence is tried first, and a sequence drag starts only when it returns
                // false.
                BattlePlayData _ownerData = BattlePlayManager.GetPlayData(_touchData.GetTeam());
                if (_ownerData != null)
                {
                    if (_ownerData.SetNextSequence(_touchData.GetGridIndex()) == false)
                        OnDragBeginCharSequence(_touchData);
                    else
                        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckChangeSequence);
                }
            }
            else
            {
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundManager.instance._touch);
            }
        }
		else if (_battleReadyState == BattleReadyState.BRS_FRIEND_CHANGE_SELECT)
        {
            // Works like change-select, but for the friend slot and BRS_FRIEND_CHANGE.
            if (_touchData.GetTeam() == BattlePlayManager.GetOwnerTeam())
            {
                _objectBattleReadyExtendWindow.SendMessage("OnChangeFriendCharGridIndex", _touchData.GetGridIndex());
            }
            else
            {
                _objectBattleReadyExtendWindow.SendMessage("ChangeState", BattleReadyState.BRS_FRIEND_CHANGE);
                OnDragBeginCharChange(_touchData);
            }
        }
		else if(BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsNewStarDuelMainMode())
        {
            // Duel main modes never drag. Touching a slot that holds a character opens the simple
            // card window found through FindObjectManager.
            BattleCharData battleCharData = GetBattleCharData(_touchData);
            if (battleCharData == null)
                return;
            if (battleCharData.GetChar() == null)
                return;
            if (FindObjectManager.instance == null)
                return;
            GameObject simpleWindow = FindObjectManager.instance.GetObject("CharCardSimpleWindow");
            if (simpleWindow != null)
            {
                simpleWindow.SetActive(true);
                simpleWindow.SendMessage("SetCharacterSimpleData", battleCharData);
            }
        }
        else
        {
			// Every other ready state starts a position-swap drag.
			OnDragBeginCharChange(_touchData);
		}
	}
	void OnTouchBeganByBattleStart(GameGridTouchData _touchData)
	{
		// Touches count only after SetBattleTurnStart and before SetGameEnd.
		if (_battleCharTouchStart == false)
			return;

		if (_gameEnd == true)
			return;

		BattleCharData _battleCharData = GetBattleCharData(_touchData);
		if (_battleCharData == null)
			return;
		if (_battleCharData.GetChar() == null || _battleCharData.GetSkill() == null)
		{
			//빈 칸일 경우 원래는 버프 Tooltip만 띄우면 되는데 그럴 경우 WorldBoss에서 책 액션 때문에 BUFF를 넣지 않기로 함.
		}
		else
		{
			_objectBattleStartCharTooltip.SetActive(true);
			_objectBattleStartCharTooltip.SendMessage("SetGlobalTouchBlock", false);
			// Enemy characters in world boss or training battles use the dedicated tooltip setter.
			if(BattlePlayManager.IsWorldBossOrTraing() == true && _battleCharData.GetTeam() == BattlePlayManager.GetEnemyTeam())
				_objectBattleStartCharTooltip.SendMessage("SetWorldBossBattleCharData", _battleCharData);
			else
				_objectBattleStartCharTooltip.SendMessage("SetBattleCharData", _battleCharData);
			_objectBattleStartCharTooltip.SendMessage("SetShow", 0.0f);

			_objectBattleStartCharBuffList.SetActive(true);
			_objectBattleStartCharBuffList.SendMessage("SetBattleCharData", _battleCharData);
			_objectBattleStartCharBuffList.SendMessage("SetShow", 0.0f);
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundManager.instance._touch);
			if (_objectBattleStartWidgetMain.activeInHierarchy)
			{	
				_objectBattleStartWidgetMain.SendMessage("CheckAbleMainTitle");
			}
		}
	}

	void OnTouchMoved(GameGridTouchData _touchData)
	{
		if (_battleReadyState == BattleReadyState.BRS_BATTLE_START)
		{
			OnTouchMovedByBattleStart(_touchData);
		}
		else
		{
			OnTouchMovedByBattleReady(_touchData);
		}
	}
	void OnTouchMovedByBattleReady(GameGridTouchData _touchData)
	{
		if (_battleReadyState == BattleReadyState.BRS_CHAR_SEQUENCE)
        {
            OnDragMoveCharSequence(_touchData);
        }
        else
        {
		    OnDragMoveCharChange(_touchData);
        }
	}
	void OnTouchMovedByBattleStart(GameGridTouchData _touchData)
	{

	}

    void OnTouchEnded(GameGridTouchData _touchData)
    {
		if (_battleReadyState == BattleReadyState.BRS_BATTLE_START)
		{
			OnTouchEndedByBattleStart(_touchData);
		}
		else
		{
			OnTouchEndedByBattleReady(_touchData);
		}

		// The fields are cleared only after dispatch, because the end handlers still need the drag
		// source and drop target to finish a swap or reorder.
		_gameGridDragData = null;
		_gameGridDropData = null;
		_gameGridBeginData = null;
	}
	void OnTouchEndedByBattleReady(GameGridTouchData _touchData)
	{
		if (_battleReadyState == BattleReadyState.BRS_CHAR_SEQUENCE)
        {
		    OnDragEndCharSequence(_touchData);
        }
        else
        {
		    OnDragEndCharChange(_touchData);
        }
	}
	void OnTouchEndedByBattleStart(GameGridTouchData _touchData)
	{

	}
	/// <summary>
	/// Reverses the visible parts of a gesture. It releases the target highlight if a slot was
	/// pressed, hides the drag item, ends the window's selecting event, and then forgets all three
	/// slots. The arena deck-save checks call it in the middle of a gesture.
	/// </summary>
	void OnTouchCancel()
	{
		if (_gameGridBeginData != null)
		{
			if (_objectBattleReadyExtendWindow.activeInHierarchy == true)
				_objectBattleReadyExtendWindow.SendMessage("OnReleaseBattleCharTarget");
		}
		if (_objectDragCharItem != null)
		{
			if (_objectDragCharItem.activeInHierarchy == true)
				_objectDragCharItem.SetActive(false);
		}
		if (_objectBattleReadyExtendWindow.activeInHierarchy == true)
		{
			_objectBattleReadyExtendWindow.SendMessage("OnDragCharChangeSelectingEventEnd");
		}
		_gameGridDragData = null;
		_gameGridDropData = null;
		_gameGridBeginData = null;
	}

	void OnDragBeginCharChange(GameGridTouchData _touchData)
	{
		// A real drag starts only on an owner slot outside tournament observer mode, and only for
		// a placed character that is not arena-fixed. Every other touch just plays a sound and,
		// when the character is alive, reports the slot to the window as a drag target.
		if (_touchData.GetTeam() == BattlePlayManager.GetOwnerTeam() && BattlePlayManager.IsArenaTournamentObserverMode() == false)
		{
			BattleCharData battleCharData = GetBattleCharData(_touchData);
			if (battleCharData != null && battleCharData.GetChar() != null && battleCharData.GetCharObject() != null && BattlePlayManager.IsArenaFixedChar(battleCharData) == false)
			{
				_gameGridDragData = _touchData;
				// A new BattleCharData is attached to the touch data instead of the grid's own
				// object. From here on, GetBattleCharData returns this copy for the gesture.
				BattleCharData dragCharData = new BattleCharData(GameUtil.ConvertSimpleByBattleCharData(battleCharData));
				dragCharData.SetTeam(_touchData.GetTeam());
                dragCharData.CopySetStat(battleCharData.GetSetStat());
                dragCharData.CopyBuffList(battleCharData.GetBuffList());
                dragCharData.CopyBuffStat(battleCharData.GetBuffStatPlus(), battleCharData.GetBuffStatMultiply());
                dragCharData.SetWorldSequence(battleCharData.GetWorldSequence());
                _gameGridDragData.SetBattleDragCharData(dragCharData);
				_objectDragCharItem.SetActive(true);
				_objectDragCharItem.SendMessage("SetBattleCharData", _gameGridDragData.GetBattleDragCharData());
				// The item starts at the touched character's x and y, with z set to 0.
				_transformDragCharItem.position = new Vector3(battleCharData.CharTransform.position.x, battleCharData.CharTransform.position.y, 0.0f);

				if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsNewStarDuelMainMode())
                {
                    Debug.Log("OnDragBeginCharChange BattlePlayManager.IsDuelBattleMain()");
                }
                else
                    _objectBattleReadyExtendWindow.SendMessage("OnDragCharChangeSelectingEvent", _touchData);
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckDragCharacter);
			}
			else
			{
				GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundManager.instance._touch);
			}
		}
		else
		{
            if (_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT ||
                _battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_SELECT ||
                _battleReadyState == BattleReadyState.BRS_FRIEND_CHANGE_SELECT)
            {
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
            }
            else
            {
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundManager.instance._touch);
            }
            BattleCharData battleCharData = GetBattleCharData(_touchData);
			if (battleCharData != null && battleCharData.GetChar() != null && battleCharData.GetCharObject() != null && battleCharData.IsDie() == false)
			{
				_objectBattleReadyExtendWindow.SendMessage("OnDragCharChangeSelectingEventDragTarget", _touchData);
			}
		}
		// This is recorded in every branch, so OnTouchCancel and OnDragEndCharChange later release
		// the window's target highlight.
		_gameGridBeginData = _touchData;

		if (_objectBattleReadyExtendWindow.activeInHierarchy == true)
		{
			_objectBattleReadyExtendWindow.SendMessage("OnSelectCharacter", _touchData);
			_objectBattleReadyExtendWindow.SendMessage("OnPressBattleCharTarget", _touchData);
			if (BattlePlayManager.IsNewStarDuelSettingMode() == true && _touchData.GetBattleDragCharData() != null) //듀얼 셋팅모드에서 임시 데이터일 경우
			{
				_objectBattleReadyExtendWindow.SendMessage("OnCloseBanCharWidget");
			}
		}
	}

	void OnDragMoveCharChange(GameGridTouchData _touchData)
	{
		// Does nothing in duel modes or without a shown drag item. Over an owner slot whose
		// character is not arena-fixed, it snaps the item to that character and records the slot
		// as the drop target.
		if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsNewStarDuelMainMode())
			return;
		if (BattlePlayManager.IsArena() && ArenaBattleManager.instance.IsDeckSaveRequest == true)
		{
			OnTouchCancel();
            return;
		}
		if (_gameGridDragData != null && _objectDragCharItem.activeInHierarchy == true)
		{
			if (_touchData.GetTeam() == BattlePlayManager.GetOwnerTeam())
			{
				BattleCharData battleCharData = GetBattleCharData(_touchData);
				if (BattlePlayManager.IsArenaFixedChar(battleCharData) == false)
				{
					if (battleCharData.CharTransform)
					{
						_transformDragCharItem.position = new Vector3(battleCharData.CharTransform.position.x, battleCharData.CharTransform.position.y, 0.0f);
					}
					// The dragged copy is handed to the new slot and highlighted only when the
					// slot changes. For example, moving over slots 2, 2, 4 highlights slot 2 once
					// and then slot 4, with one sound for each change.
					if (_gameGridDropData == null || _touchData.GetGridIndex() != _gameGridDropData.GetGridIndex())
					{
						_touchData.SetBattleDragCharData(_gameGridDragData.GetBattleDragCharData());
                        _objectBattleReadyExtendWindow.SendMessage("OnPressBattleCharTarget", _touchData);
						GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckDragCharacter);
					}
					_gameGridDropData = _touchData;
				}
			}
		}
	}
	/// <summary>
	/// When a drag item was shown and the drop landed on a different owner slot than the drag
	/// started from, the play data swaps the two positions and the window receives the index pair.
	/// Dropping on the starting slot or on the enemy side changes nothing. When no drag item was
	/// shown, only the drag-target event is ended.
	/// </summary>
	void OnDragEndCharChange(GameGridTouchData _touchData)
	{
		if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsNewStarDuelMainMode())
			return;
		if (BattlePlayManager.IsArena() && ArenaBattleManager.instance.IsDeckSaveRequest == true)
		{
			OnTouchCancel();
            return;
		}

		if (_gameGridBeginData != null)
		{
			_objectBattleReadyExtendWindow.SendMessage("OnReleaseBattleCharTarget");
		}

		if (_objectDragCharItem.activeInHierarchy == true)
		{
			_objectDragCharItem.SetActive(false);

			if (_gameGridDropData != null && _gameGridDropData.GetTeam() == BattlePlayManager.GetOwnerTeam())
			{
				if (_gameGridDragData.GetGridIndex() != _gameGridDropData.GetGridIndex())
				{
					BattlePlayData ownerData = BattlePlayManager.GetPlayData(_gameGridDragData.GetTeam());
					if (ownerData != null)
					{
						ownerData.ChangeDeckCharPosition(_gameGridDragData.GetGridIndex(), _gameGridDropData.GetGridIndex());
						_objectBattleReadyExtendWindow.SendMessage("OnChangeDeckCharPosition", new GameGridChangeCharData(_gameGridDragData.GetGridIndex(), _gameGridDropData.GetGridIndex()));
						GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckChangeCharacter);
					}
				}
			}
			_objectBattleReadyExtendWindow.SendMessage("OnDragCharChangeSelectingEventEnd");

		}
		else if(_objectBattleReadyExtendWindow.activeInHierarchy)
		{
			_objectBattleReadyExtendWindow.SendMessage("OnDragCharChangeSelectingEventDragTargetEnd");
		}
	}
	void OnDragBeginCharSequence(GameGridTouchData _touchData)
	{
		// Only owner characters with a non-zero sequence can be dragged. The copy carries set
		// stats and world sequence but not buffs, and the item shows it in its sequence form.
		if (_touchData.GetTeam() == BattlePlayManager.GetOwnerTeam())
		{
			BattleCharData battleCharData = GetBattleCharData(_touchData);
			if (battleCharData == null || battleCharData.GetChar() == null || battleCharData.GetCharObject() == null || battleCharData.GetSequence() == 0)
				return;
			_gameGridDragData = _touchData;
			BattleCharData dragCharData = new BattleCharData(GameUtil.ConvertSimpleByBattleCharData(battleCharData));
			dragCharData.SetTeam(_touchData.GetTeam());
            dragCharData.CopySetStat(battleCharData.GetSetStat());
            dragCharData.SetWorldSequence(battleCharData.GetWorldSequence());
            _gameGridDragData.SetBattleDragCharData(dragCharData);
			_objectDragCharItem.SetActive(true);
			_objectDragCharItem.SendMessage("SetBattleCharDataBySequence", _gameGridDragData.GetBattleDragCharData());
            _transformDragCharItem.position = new Vector3(battleCharData.CharTransform.position.x, battleCharData.CharTransform.position.y, 0.0f);

			_objectBattleReadyExtendWindow.SendMessage("OnDragCharSequenceSelectingEvent", _touchData);
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckDragSequence);
		}
		else
		{
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundManager.instance._touch);
		}
	}
	void OnDragMoveCharSequence(GameGridTouchData _touchData)
	{
		// Follows the finger over owner slots that hold a character.
		if (_objectDragCharItem != null && _objectDragCharItem.activeInHierarchy == true)
		{
			if (_touchData != null && _touchData.GetTeam() == BattlePlayManager.GetOwnerTeam())
            {
                BattleCharData battleCharData = GetBattleCharData(_touchData);
                if (battleCharData == null)
                    return;
                if (battleCharData.GetChar() == null)
                    return;
                if (battleCharData.CharTransform)
                {
                    _transformDragCharItem.position = new Vector3(battleCharData.CharTransform.position.x, battleCharData.CharTransform.position.y, 0.0f);
                }
                // The handoff and sound need a previously recorded drop slot, so the first move
                // only records one.
                if (_gameGridDropData != null && _touchData.GetGridIndex() != _gameGridDropData.GetGridIndex())
                {
                    _touchData.SetBattleDragCharData(_gameGridDragData.GetBattleDragCharData());
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckDragSequence);
                }
                _gameGridDropData = _touchData;
            }
		}
	}
	void OnDragEndCharSequence(GameGridTouchData _touchData)
	{
		// A drop on a different owner slot reorders through ChangeDeckCharSequence using the start
		// and drop indices. Whenever the item was shown, the window's sequence event is ended.
		if (_objectDragCharItem != null && _objectDragCharItem.activeInHierarchy == true)
		{
			_objectDragCharItem.SetActive(false);

			if (_gameGridDropData != null && _gameGridDropData.GetTeam() == BattlePlayManager.GetOwnerTeam())
			{
				if (_gameGridDragData.GetGridIndex() != _gameGridDropData.GetGridIndex())
				{
					BattlePlayData ownerData = BattlePlayManager.GetPlayData(_gameGridDragData.GetTeam());
					if (ownerData != null)
					{
						ownerData.ChangeDeckCharSequence(_gameGridDragData.GetGridIndex(), _gameGridDropData.GetGridIndex());
						GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckChangeSequence);
					}
				}
			}
			_objectBattleReadyExtendWindow.SendMessage("OnDragCharSequenceSelectingEventEnd");
		}
	}

	void CheckTouchEvent(string _sendEvent, Vector3 _touchPosition)
	{
        float srcToDstXrate = _defaultOrthographic / _mainCamera.orthographicSize;

        // A touch over the UI camera is swallowed. An end still reaches OnTouchEnded with
        // TEAM_NONE and index -1, so an open drag finishes against the last recorded drop slot.
        if (UICamera.Raycast(_touchPosition))
		{
			if ("OnTouchEnded" == _sendEvent)
            {
                OnTouchEnded(new GameGridTouchData(TeamType.TEAM_NONE, -1, _mainCamera.ScreenToWorldPoint(_touchPosition)*srcToDstXrate, null));
            }
            return;
        }
		RaycastHit hit;
		// The ray starts at the unscaled world point and points along +z; only the point passed on
		// in the message is scaled.
		bool _collisionBox = Physics.Raycast(_mainCamera.ScreenToWorldPoint(_touchPosition), Vector3.forward, out hit);
		if (_collisionBox == true && LayerMask.LayerToName(hit.collider.gameObject.layer) == "BattleGridItem")
        {
            hit.collider.SendMessage(_sendEvent, _mainCamera.ScreenToWorldPoint(_touchPosition)* srcToDstXrate);
		}
        else if ("OnTouchEnded" == _sendEvent)
        {
            OnTouchEnded(new GameGridTouchData(TeamType.TEAM_NONE, -1, _mainCamera.ScreenToWorldPoint(_touchPosition) * srcToDstXrate, null));
        }
    }
	
	/// <summary>
	/// Skipped while LoadingManager.IsNotChangeLevel() returns true. Only the tracked finger is
	/// read, so at most one event goes out per frame, and only the Began, Moved and Ended phases
	/// produce one.
	/// </summary>
	void Update ()
    {
		if (LoadingManager.IsNotChangeLevel())
			return;

		bool _touchStart = false;
		bool _touchMove = false;
		bool _touchEnd = false;
		Vector3 _touchPosition = Vector3.zero;

        if(Input.touchCount >= 1)
        {
            for (int i=0; i < Input.touchCount; i++)
            {
                if (_touchFingerId == 0 || _touchFingerId == Input.GetTouch(i).fingerId)
				{
					_touchFingerId = Input.GetTouch(i).fingerId;
					_touchStart = Input.GetTouch(i).phase == TouchPhase.Began;
					_touchMove = Input.GetTouch(i).phase == TouchPhase.Moved;
					_touchEnd = Input.GetTouch(i).phase == TouchPhase.Ended;
					_touchPosition = Input.GetTouch (i).position;
					break;
				}
            }
		}
		else
		{
			_touchFingerId = 0;
		}

		if(_touchStart == true)
		{
			CheckTouchEvent("OnTouchBegan", _touchPosition);
		}
		
		if(_touchMove == true)
		{					
			CheckTouchEvent("OnTouchMoved", _touchPosition);
		}
		
		if(_touchEnd == true)
		{				
			CheckTouchEvent("OnTouchEnded", _touchPosition);
		}
	}
}
