using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the deck-setting and normal poses for the camera and tile map, plus the move duration, the
/// easing type and the batch type that picks the tile map.
/// </summary>
[System.Serializable]
public class DeckBatchCamMoveData
{
	public EffectTimeType					_effectTimeType;
	public Vector3							_deckSettingCamPos = new Vector3(0,0,0);
	public Vector3							_normalCamPos = new Vector3(135,0,0);
	public Vector3							_deckSettingTilePos = new Vector3(2200, 35, 1489);
	public Vector3							_normalTilePos = new Vector3(0, 35, 1489);
	public float							_moveSec = 0.15f;
	public DeckBatchType					_deckBatchType = DeckBatchType.DBT_DUEL;
};

public class DeckBatchManager : MonoBehaviour
{
	public GameObject						_objectDuelMap;
	public GameObject						_objectTiledMap;
	public GameObject						_objectGuildwarMap;
	public GameObject						_objectNewStarDuelMap;
	public Transform						_cameraTransform;
	public Transform						_duelTileMapTransform;
	public Transform						_newStarDuelTileMapTransform;

	public GameObject						_objectExtendDeckBatchWindow;
	public GameObject						_objectTerritoryDefenceRelocationWindow;

	public GameObject						_objectGridBlue;
	public Transform						_transformGridBlue;
	public Vector3							_gridPosDefault = new Vector3(300, 50, 1000);
	public Vector3							_gridPosGuildwar = new Vector3(300, 50, 1000);

	/// <summary>
	/// Changed only by SetTilemapTransform, for the two duel types; any other type keeps whatever
	/// transform was set before.
	/// </summary>
	Transform								_tileMapTransform;

	/// <summary>
	/// Shared by CamMoveProcess and TileMoveProcess and overwritten on each move call, so a new
	/// move replaces a running one.
	/// </summary>
	Vector3									_startCamPos;
	Vector3									_targetCamPos;
	Vector3									_startTilePos;
	Vector3									_targetTilePos;
	EffectTimeType							_effectTimeType;
	float									_moveSec = 0.15f;

	List<BattleCharData>					_blueGridList;

	BattlePlayData							_bluePlayData;

	public float							_setEffectSeconds = 0.7f;

	/// <summary>
	/// Queue of set codes waiting for their effect; index 0 is the one playing now.
	/// </summary>
	List<int>								_ownerReadySetCodeEvent = new List<int>();

	GameObject								_objectEventTrigger = null;
	public GameObject						_objectGameWidgetSetBlue;
	bool									_isApplicationQuit = false;

	void OnEnable()
	{
		CreatePlayData();
	}

	void OnApplicationQuit()
	{
		_isApplicationQuit = true;
	}

	/// <summary>
	/// The window is not touched on application quit, or when LoadingManager reports no level
	/// change.
	/// </summary>
	void OnDisable()
	{
		if (_isApplicationQuit)
			return;
		
		//Managers Excpetion
		if (LoadingManager.IsNotChangeLevel() == true)
			return;
		
		_objectExtendDeckBatchWindow.SetActive(false);
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetDeckBatchType(int _type)
	{
		_objectExtendDeckBatchWindow.SendMessage("SetDeckBatchType", _type);
	}

	void SetBattleMap(int _type)
	{
		switch ((DeckBatchType)_type)
		{
		case DeckBatchType.DBT_DUEL:
			_objectDuelMap.SetActive(true);
			_objectTiledMap.SetActive(false);
			_objectGuildwarMap.SetActive(false);
			_objectNewStarDuelMap.SetActive(false);
			_transformGridBlue.localPosition = _gridPosDefault;
			break;

		case DeckBatchType.DBT_TERRITORY:
			_objectDuelMap.SetActive(false);
			_objectTiledMap.SetActive(true);
			_objectTiledMap.SendMessage("SetTiledMap");
			_objectGuildwarMap.SetActive(false);
			_objectNewStarDuelMap.SetActive(false);
			_transformGridBlue.localPosition = _gridPosDefault;
			break;

		case DeckBatchType.DBT_GUILDWAR:
			_objectDuelMap.SetActive(false);
			_objectTiledMap.SetActive(false);
			_objectGuildwarMap.SetActive(true);
			_objectNewStarDuelMap.SetActive(false);
			_transformGridBlue.localPosition = _gridPosGuildwar;
			break;

		case DeckBatchType.DBT_NEWSTAR_DUEL:
			_objectDuelMap.SetActive(false);
			_objectTiledMap.SetActive(false);
			_objectGuildwarMap.SetActive(false);
			_objectNewStarDuelMap.SetActive(true);
			_transformGridBlue.localPosition = _gridPosDefault;
			break;
		}
	}

	/// <summary>
	/// The grid is filled first, then CreateDragItem goes to this same object, then the trigger
	/// callback is deferred by a coroutine.
	/// </summary>
	void CreatePlayData()
	{
		SetPlayData();
		gameObject.SendMessage("CreateDragItem");
		StartCoroutine("OnCompleteCreatePlayData");
	}

	void SetPlayData()
	{
		_bluePlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);

		if (_bluePlayData != null)
		{
			_blueGridList = _bluePlayData.GetBattleCharDataList();
		}
		else
		{
			GameUtil.Log("GameManager : CreatePlayData null Blue");
			// With no blue data the grid is left as it was, yet CreatePlayData still sends
			// CreateDragItem and the completion callback.
			return;
		}

		_objectGridBlue.SetActive(true);
		_objectGridBlue.SendMessage("SetOwner", true);
		// CreateBatch gets the slot count before CreateChar receives the character list.
		_objectGridBlue.SendMessage("CreateBatch", _blueGridList.Count);
		_objectGridBlue.SendMessage("CreateChar", _blueGridList);
	}

	void OnDeckGridFormationHide()
	{
		//핵 이벤트를 받지 못하고 창을 닫았을때 문제
		_objectGridBlue.SendMessage("OnDeckGridFormationHide");
	}

	void StopDeckChangeCheckProcess()
	{
		StopCoroutine("DeckChangeCheckProcess");
	}

	void StartDeckChangeCheckProcess()
	{
		StartCoroutine("DeckChangeCheckProcess");
	}

	void SendFunctionExtendDeckBatchWindow(string _function)
	{
		_objectExtendDeckBatchWindow.SetActive(true);
		_objectExtendDeckBatchWindow.SendMessage(_function);
	}

	void OnCompleteHideProcess()
	{
		if (CheckObjectEvnetTrigger())
			_objectEventTrigger.SendMessage("OnCompleteHideProcess");
	}

	IEnumerator OnCompleteCreatePlayData()
	{
		// Waits one frame, so the trigger is told on the next frame rather than inside OnEnable.
		yield return null;

		if (CheckObjectEvnetTrigger())
			_objectEventTrigger.SendMessage("OnCompleteBatchCreatePlayData");
	}

	/// <summary>
	/// Logs a warning and returns false when the trigger is unset or inactive in the hierarchy.
	/// </summary>
	bool CheckObjectEvnetTrigger()
	{
		if (_objectEventTrigger == null)
		{
			Debug.LogWarning("DeckBatchManager - 이벤트 트리거를 등록하고 콜백함수를 등록해야 합니다.");
			return false;
		}

		if (_objectEventTrigger.activeInHierarchy == false)
		{
			Debug.LogWarning("DeckBatchManager - 이벤트 트리거의 액티브 상태가 False 입니다.");
			return false;
		}

		return true;		
	}

	void SetBattleReadyView()
	{

	}

	void SetDirectCamPos(Vector3 _pos)
	{
		_cameraTransform.position = _pos;
	}

	void SetDirectTilePos(Vector3 _pos)
	{
		_tileMapTransform.position = _pos;
	}

	/// <summary>
	/// Zero and codes already queued are ignored. Only the first queued code starts the coroutine;
	/// e.g. adding 3 then 7 plays 3, and after _setEffectSeconds the coroutine removes 3 and starts
	/// 7.
	/// </summary>
	void SetOwnerSetCodeEvent(int _setCode)
	{
		if (_setCode == 0)
			return;

		if (_ownerReadySetCodeEvent.Contains(_setCode) == true)
			return;

		_ownerReadySetCodeEvent.Add(_setCode);

		if (_ownerReadySetCodeEvent.Count == 1)
			StartCoroutine("ProcessOwnerSetCodeEvent", _ownerReadySetCodeEvent[0]);
	}

	IEnumerator ProcessOwnerSetCodeEvent(int _setCode)
	{
		CharDeckSetBasic setBasic = CharDeckSetData.GetDeckSetBasicByCode(_setCode);
	
		// 셋 연출
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			// Returns grid indexes into the blue character list; SetEffectCharList uses them to
			// pick which characters to tint.
			List<int> effectChars = CharDeckSetData.GetDeckArrayListBySetCode(_setCode, _bluePlayData.GetBattleCharDataList());
			SetEffectCharList(effectChars, _bluePlayData.GetBattleCharDataList());

			_objectGameWidgetSetBlue.SetActive(true);
			
			_objectGameWidgetSetBlue.SendMessage("SetEffectBasic", new GameEffectWidgetItem(EffectType.ET_DECKSET, setBasic._name, 0, null, setBasic));
		}

		// The wait and dequeue happen even when the owner is not blue, so the queue still drains.
		yield return new WaitForSeconds(_setEffectSeconds);

		_ownerReadySetCodeEvent.RemoveAt(0);

		if (_ownerReadySetCodeEvent.Count > 0)
			StartCoroutine("ProcessOwnerSetCodeEvent", _ownerReadySetCodeEvent[0]);
	}

	void SetEffectCharList( List<int> _setGridList ,List<BattleCharData> _battleCharDataList)
	{
		if (_setGridList.Count == 0)
			return;

		for (int i = 0; i < _setGridList.Count; i++)
		{
			// Each index must be valid for _battleCharDataList; null entries and entries without a
			// character object are skipped.
			int eatGridIndex = _setGridList[i];

			BattleCharData charData = _battleCharDataList[eatGridIndex];
			
			if (charData == null)
				continue;

			if (charData.GetCharObject() == null)
				continue;

			charData.GetCharObject().SendMessage("SetColor", new ColorData("1*0.86*0.23*1", 0.7f, 0, 0.3f, false, true) );
		}
	}

	void OnUpdateDeckSettingButton()
	{
		_objectExtendDeckBatchWindow.SendMessage("OnUpdateDeckSettingButton");
	}

	/// <summary>
	/// Checks every 0.5 s. The stored flag is updated only while the extend window is active, so a
	/// change made while it is hidden triggers one update once it is shown.
	/// </summary>
	IEnumerator DeckChangeCheckProcess()
	{
		bool isChange = CharDeckManager.IsDeckChange();
		while (true)
		{
			if (isChange != CharDeckManager.IsDeckChange() && _objectExtendDeckBatchWindow.activeInHierarchy)
			{
				isChange = CharDeckManager.IsDeckChange();
				OnUpdateDeckSettingButton();
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// StopAllCoroutines also stops the deck change polling, which must be restarted by the caller;
	/// a pending set effect chain is restarted here.
	/// </summary>
	void MoveDeckSetting(DeckBatchCamMoveData _data)
	{
		StopAllCoroutines();

		if (_ownerReadySetCodeEvent.Count > 0)
			StartCoroutine("ProcessOwnerSetCodeEvent", _ownerReadySetCodeEvent[0]);

		SetTilemapTransform(_data._deckBatchType);

		// Moves from the normal pose to the deck-setting pose; MoveNormal swaps each pair for the
		// way back.
		_startCamPos = _data._normalCamPos;
		_targetCamPos = _data._deckSettingCamPos;

		_startTilePos = _data._normalTilePos;
		_targetTilePos = _data._deckSettingTilePos;

		_moveSec = _data._moveSec;
		_effectTimeType = _data._effectTimeType;

		StartCoroutine("CamMoveProcess");
		StartCoroutine("TileMoveProcess");
	}

	/// <summary>
	/// Reverse of MoveDeckSetting, with the same coroutine restart rules.
	/// </summary>
	void MoveNormal(DeckBatchCamMoveData _data)
	{
		StopAllCoroutines();

		if (_ownerReadySetCodeEvent.Count > 0)
			StartCoroutine("ProcessOwnerSetCodeEvent", _ownerReadySetCodeEvent[0]);

		SetTilemapTransform(_data._deckBatchType);

		_startCamPos = _data._deckSettingCamPos;
		_targetCamPos = _data._normalCamPos;

		_startTilePos = _data._deckSettingTilePos;
		_targetTilePos = _data._normalTilePos;

		_moveSec = _data._moveSec;
		_effectTimeType = _data._effectTimeType;

		StartCoroutine("CamMoveProcess");
		StartCoroutine("TileMoveProcess");
	}

	void SetTilemapTransform(DeckBatchType _type)
	{
		switch( _type )
		{
		case DeckBatchType.DBT_DUEL:
			_tileMapTransform = _duelTileMapTransform;
			break;

		case DeckBatchType.DBT_NEWSTAR_DUEL:
			_tileMapTransform = _newStarDuelTileMapTransform;
			break;
		}
	}

	/// <summary>
	/// Each frame rate is elapsed/_moveSec: linear, sine (fast start) or one minus cosine (slow
	/// start); at half time these give 0.5, about 0.707 and about 0.293. With the default poses the
	/// camera goes from (135,0,0) to (0,0,0), so a linear move is at (67.5,0,0) halfway. Other
	/// easing types keep rate 0 until the final snap, and a duration of zero or less snaps on the
	/// first frame.
	/// </summary>
	IEnumerator CamMoveProcess()
	{
		_cameraTransform.localPosition = _startCamPos;
		float currentTime = 0;

		float rate = 0;

		while (true)
		{
			currentTime += Time.deltaTime;

			if (currentTime >= _moveSec)
			{
				_cameraTransform.localPosition = _targetCamPos;
				break;
			}

			rate = 0;

			switch (_effectTimeType)
			{
			case EffectTimeType.ETT_NORMAL:
				rate = currentTime / _moveSec;
				break;
			case EffectTimeType.ETT_SIN:
				rate = Mathf.Sin((currentTime / _moveSec) * (Mathf.PI * 0.5f));
				break;
			case EffectTimeType.ETT_COS:
				rate = 1 - Mathf.Cos((currentTime / _moveSec) * (Mathf.PI * 0.5f));
				break;
			}

			_cameraTransform.localPosition = _startCamPos - (_startCamPos - _targetCamPos) * rate;
			yield return null;
		}
	}

	/// <summary>
	/// Same timing and easing as CamMoveProcess, applied to the tile map chosen by
	/// SetTilemapTransform.
	/// </summary>
	IEnumerator TileMoveProcess()
	{
		_tileMapTransform.localPosition = _startTilePos;
		float currentTime = 0;
		float rate = 0;

		while (true)
		{
			currentTime += Time.deltaTime;

			if (currentTime >= _moveSec)
			{
				_tileMapTransform.localPosition = _targetTilePos;
				break;
			}

			rate = 0;

			switch (_effectTimeType)
			{
			case EffectTimeType.ETT_NORMAL:
				rate = currentTime / _moveSec;
				break;
			case EffectTimeType.ETT_SIN:
				rate = Mathf.Sin((currentTime / _moveSec) * (Mathf.PI * 0.5f));
				break;
			case EffectTimeType.ETT_COS:
				rate = 1 - Mathf.Cos((currentTime / _moveSec) * (Mathf.PI * 0.5f));
				break;
			}

			_tileMapTransform.localPosition = _startTilePos - (_startTilePos - _targetTilePos) * rate;
			yield return null;
		}
	}
}
