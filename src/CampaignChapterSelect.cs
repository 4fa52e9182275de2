/*
 * Drives a campaign chapter-select screen built on Unity and NGUI. When CampaignChapterSelect is
 * enabled, it reads the last selected season. After a short delay it shows the interface, focuses
 * a chapter and may play a season prologue. CampaignChapterItemList builds one ChapterItem tile
 * per chapter index and reuses tiles by index across seasons, while a map camera pans between
 * tiles and zooms in with a cosine ease. The components talk mostly through SendMessage with
 * string method names, so renaming a receiver such as SetFocusChapterByChapterIndex silently
 * breaks the link. UserCampaignManager's campaign mode state decides which chapter gets focus and
 * how a selected level is clamped, and most paths reset it to CMS_DEFAULT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relays focus and press events by SendMessage; its private methods are reached only by name.
/// </summary>
public class OnlyButtonFocusInfo : MonoBehaviour
{

	public GameObject _objectFoucs;
	GameObject _objectEventTrigger;

	void Awkae()
	{
		
	}

	/// <summary>
	/// Stores the object that OnSelectTrigger later forwards presses to; until this is called,
	/// presses are dropped.
	/// </summary>
	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	/// <summary>
	/// Moves the focus marker to the given 2D local position with z forced to 0, and re-arms it
	/// only when it is already active.
	/// </summary>
	void OutputSetFocus(Vector2 _pos)
	{
		_objectFoucs.gameObject.transform.localPosition = new Vector3(_pos.x, _pos.y, 0);
		if (_objectFoucs.activeSelf == true)
		{
			_objectFoucs.SendMessage("SetEnableFocus");
		}
	}

	void OnSelectTrigger()
	{
		if (_objectEventTrigger != null)
		{
			_objectEventTrigger.SendMessage("OnFocusPress");
		}
	}
}

/// <summary>
/// Plain wrapper pairing a season number and chapter index with one instantiated tile prefab; it
/// owns the tile for as long as the list keeps the item.
/// </summary>
public class ChapterItem
{
	int _seasonNum;
	int _objectIndex;
	GameObject _objectTile;

	/// <summary>
	/// Instantiates the tile under the given parent and pushes season, index and event target to
	/// it, in that order, before any UpdateItem, so the tile knows its data first.
	/// </summary>
	public ChapterItem(int _season, int _index, Transform _transform, GameObject _eventTrigger)
	{
		_seasonNum = _season;
		_objectIndex = _index;
		_objectTile = GameUtil.GetPrefabs("Prefabs/CampaignGUI/CampaignModeTile", _transform);
		if (_objectTile != null)
		{
			_objectTile.SetActive(true);
			_objectTile.SendMessage("SetSeasonInfo", _seasonNum);
			_objectTile.SendMessage("SetObjectByIndex", _objectIndex);
			_objectTile.SendMessage("SetEventTrigger", _eventTrigger);
		}
		// UpdateItem is only sent when the season data has a battle entry for this index;
		// otherwise the tile keeps whatever it showed before.
		CampaignModeBattleBasic _basic = CampaignModeData.Data(_seasonNum).GetCampaignBattleBasicByIndex(_objectIndex);
		if (_basic != null)
		{
			CreateRequestComplete();
		}
	}

	void CreateRequestComplete()
	{
		// A tile under an inactive parent is active itself but not in the hierarchy, and in that
		// case it is skipped rather than refreshed.
		if (_objectTile.activeInHierarchy == false)
		{
			return;
		}
		_objectTile.SendMessage("UpdateItem");
	}

	public void SetSeasonNum(int _season)
	{
		_seasonNum = _season;
	}

	public int GetSeasonNum()
	{
		return _seasonNum;
	}

	public void SetObjectIndex(int _index)
	{
		_objectIndex = _index;
	}

	public int GetObjectIndex()
	{
		return _objectIndex;
	}

	public GameObject GetObjectTile()
	{
		return _objectTile;
	}

	public Transform GetTileTransfrom()
	{
		return _objectTile.transform;
	}


	/// <summary>
	/// Re-targets an existing tile after SetSeasonNum and SetObjectIndex, reactivating it because
	/// CreateItemList hides every tile first. Unlike the constructor, it does not resend the event
	/// trigger.
	/// </summary>
	public void UpdateTile()
	{
		_objectTile.SetActive(true);
		_objectTile.SendMessage("SetSeasonInfo", _seasonNum);
		_objectTile.SendMessage("SetObjectByIndex", _objectIndex);
		CampaignModeBattleBasic _basic =CampaignModeData.Data(_seasonNum).GetCampaignBattleBasicByIndex(_objectIndex);
		if (_basic != null)
		{
			CreateRequestComplete();
		}
	}
}


/// <summary>
/// Owns the map camera, the chapter tiles and one lazily created master character per season, and
/// runs their fade, pan and zoom coroutines.
/// </summary>
public class CampaignChapterItemList : MonoBehaviour
{

	public float _movingSeconds = 0.5f;
	public Camera _camera;
	public GameObject _objectOwner;
	public UIPanel _panel;
	public GameObject _objectMap;

	public float _cameraInSeconds = 0.5f;
	public float _cameraStartSize = 1.6f;
	public float _cameraTargetSize = 1.0f;

	Transform _transform;
	List<ChapterItem> _itemList = new List<ChapterItem>();
	float _fadeTime;
	int _seasonNum;

	/// <summary>
	/// Indexed by season number; an entry stays null until that season's character is first needed.
	/// </summary>
	GameObject[] _objectMasterChar = new GameObject[(int)CampaignModeSeasonType.CMST_NUM];


	void Awake()
	{
		_transform = transform;
		// The sizes are divided once here, since Awake runs once per component; dividing again
		// elsewhere would compound the ratio.
		_cameraStartSize /= GameUtil.GetNguiResolutionRatio();
		_cameraTargetSize /= GameUtil.GetNguiResolutionRatio();
	}

	/// <summary>
	/// Lazily creates the requested season's character, parented at the local origin and left
	/// inactive, and deactivates every other season's character so only one can show.
	/// </summary>
	GameObject GetMasterCharPrefabs(int _season)
	{
		for (int i = 0; i < (int)CampaignModeSeasonType.CMST_NUM; i++)
		{
			if (i == _season)
			{
				if (_objectMasterChar[i] == null)
				{
					_objectMasterChar[i] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/CampaignGUI/" + CampaignModeData.Data(_season).GetLobbyMasterCharPafabsName(), typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
					Transform _charTransform = _objectMasterChar[i].transform;
					_charTransform.parent = transform;
					_charTransform.localPosition = Vector3.zero;
					_charTransform.localScale = Vector3.one;
					_objectMasterChar[i].SendMessage("SetIconMoveSeconds", _movingSeconds);
					_objectMasterChar[i].SetActive(false);
				}
				continue;
			}
			if (_objectMasterChar[i] != null)
			{
				_objectMasterChar[i].SetActive(false);
			}
		}

		return _objectMasterChar[_season];
	}

	void OnEnable()
	{
		// The season is reread on every enable, so switching seasons and re-enabling the list
		// rebuilds tiles and swaps the map sprite.
		_seasonNum = UserCampaignManager.GetLastSelectModeSeason();
		_objectMap.SendMessage("ChangeSpriteByPath", CampaignModeData.Data(_seasonNum).GetLobbyMapPath());
		// Stopping first keeps a half-finished rebuild from a previous enable from running
		// alongside the new one.
		StopCoroutine("CreateItemList");
		StartCoroutine("CreateItemList");
		StartCoroutine("CameraSizeEvent", 0.3f);
	}

	/// <summary>
	/// Only fade-in receives a duration; fade-out reuses the last _fadeTime, so ActiveProcess must
	/// run first or fade-out uses zero.
	/// </summary>
	void ActiveProcess(float _seconds)
	{
		_fadeTime = _seconds;
		StopCoroutine("ColorFadeInProcess");
		StartCoroutine("ColorFadeInProcess");
	}

	void InActiveProcess()
	{
		StopCoroutine("ColorFadeOutProcess");
		StartCoroutine("ColorFadeOutProcess");
	}

	/// <summary>
	/// Linear alpha ramp over _fadeTime: with 0.5 s and a 0.1 s frame, alpha goes 0.2, 0.4, ... and
	/// is snapped to 1 once time passes 0.5.
	/// </summary>
	IEnumerator ColorFadeInProcess()
	{
		float _currentTime = 0;
		while(true)
		{
			_currentTime += Time.deltaTime;
			if ( _currentTime > _fadeTime )
			{
				SetColor(1.0f);
				break;
			}
			float _rate = _currentTime / _fadeTime;
			SetColor(_rate);
			yield return null;
		}
	}

	/// <summary>
	/// Mirror of the fade-in, ending by deactivating the whole list object after alpha reaches 0.
	/// </summary>
	IEnumerator ColorFadeOutProcess()
	{
		float _currentTime = 0;
		while(true)
		{
			_currentTime += Time.deltaTime;
			if ( _currentTime > _fadeTime )
			{
				SetColor(0.0f);
				break;
			}
			float _rate = 1.0f - (_currentTime / _fadeTime);
			SetColor(_rate);
			yield return null;
		}
		gameObject.SetActive(false);
	}

	void SetColor(float _alpha)
	{
		_panel.alpha = _alpha;
	}

	/// <summary>
	/// Linear search by chapter index, not by list position; returns null when no tile has that
	/// index yet.
	/// </summary>
	ChapterItem GetChapterItem(int _index)
	{
		for (int i = 0; i < _itemList.Count; i++)
		{
			if (_itemList[i].GetObjectIndex() == _index)
			{
				return _itemList[i];
			}
		}
		return null;
	}

	IEnumerator CreateItemList()
	{
		// Hiding every tile first means tiles whose index is absent from the new season stay
		// hidden, because the list is never shrunk.
		if (_itemList.Count != 0)
		{
			for (int i = 0, _max = _itemList.Count; i < _max; i++)
			{
				GameObject _object = _itemList[i].GetObjectTile();
				if (_object != null)
				{
					_object.SetActive(false);
				}
			}
		}

		// Yields one frame so the hide takes effect before tiles are rebuilt.
		yield return null;
		List<CampaignModeChapterBasic> _createList = CampaignModeData.Data(_seasonNum).GetCampaignSeasonModeData()._itemList;
		for (int i = 0; i < _createList.Count; i++)
		{
			ChapterItem _item = GetChapterItem(_createList[i]._index);
			if (_item == null)
			{
				_itemList.Add(new ChapterItem(_seasonNum, _createList[i]._index, _transform, _objectOwner));
			}
			else
			{
				_item.SetSeasonNum(_seasonNum);
				_item.SetObjectIndex(_createList[i]._index);
				_item.UpdateTile();
			}
			// Spreads instantiation over frames: yields after i = 0, 6, 12, ..., so 13 chapters
			// take three extra frames beyond the initial one.
			if (i % 6 == 0)
			{
				yield return null;
			}
		}
	}

	void OnItemClick(CampaignModeChapterBasic _chapterBasic)
	{
		if (_objectOwner.activeInHierarchy == false)
		{
			return;
		}
		_objectOwner.SendMessage("OnSelectChapter", _chapterBasic);
	}

	void OnMoveWorldMap(Vector3 _position)
	{
		if (_objectOwner.activeInHierarchy == false)
		{
			return;
		}
		_objectOwner.SendMessage("OnMoveObject", _position);
	}

	/// <summary>
	/// Maps a point seen by the map camera onto the GUI camera through shared viewport coordinates,
	/// so a GUI widget can overlay a map position.
	/// </summary>
	Vector3 ConvertBackGroundToGUIPos(Vector3 _backPos)
	{
		Camera _GUIcamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("GUI"));
		Vector3 _viewportPos = _camera.WorldToViewportPoint(_backPos);
		Vector3 result = _GUIcamera.ViewportToWorldPoint(_viewportPos);
		return result;
	}

	/// <summary>
	/// Chapter indexes are 1-based: chapter 1 maps to list slot 0, so an index greater than the
	/// season's chapter count is ignored.
	/// </summary>
	void SetFocusChapterByChapterIndex(int _chapterIndex)
	{
		if ((_chapterIndex-1) >= CampaignModeData.Data(_seasonNum).GetCampaignSeasonModeData()._itemList.Count)
		{
			return;
		}
		StartCoroutine("StartFocusChapter", _chapterIndex);
	}

	/// <summary>
	/// Waits until CreateItemList has added enough tiles, then jumps the camera and master
	/// character straight to the tile with no animation.
	/// </summary>
	IEnumerator StartFocusChapter(int _chapterIndex)
	{
		int _arrayIndex = _chapterIndex-1;
		while (_arrayIndex >= _itemList.Count)
		{
			yield return null;
		}
		Transform _transformTile = _itemList[_arrayIndex].GetTileTransfrom();
		_camera.transform.localPosition = _transformTile.localPosition;
		SetMasterEnableDirect(_transformTile.localPosition);
	}

	/// <summary>
	/// Unlike the focus path, this checks tiles already built, so a move requested mid-rebuild past
	/// the built range is dropped.
	/// </summary>
	void StartChapterMovingEvent(int _chapterIndex)
	{
		if ((_chapterIndex-1) >= _itemList.Count)
		{
			return;
		}

		StopCoroutine("CameraMovingEvent");
		StartCoroutine("CameraMovingEvent", _chapterIndex);
	}

	/// <summary>
	/// Starts the character walking right away, then eases the camera. The factor 1 - cos(t/T·π/2)
	/// begins slow and reaches 1 at T; at half time it is about 0.29, so 29% of the distance is
	/// covered.
	/// </summary>
	IEnumerator CameraMovingEvent(int _chapterIndex)
	{
		Vector3 _startPos = _camera.transform.localPosition;
		Vector3 _targetPos = _itemList[_chapterIndex-1].GetTileTransfrom().localPosition;
		SetMasterChar(_targetPos);
		float _currentTime = 0;
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime > _movingSeconds)
			{
				_camera.transform.localPosition = _targetPos;
				break;
			}
			_camera.transform.localPosition = _startPos - ((_startPos - _targetPos) * (1-Mathf.Cos(_currentTime / _movingSeconds * 0.5f * Mathf.PI)));
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Waits the given delay, then keeps waiting while LoadingManager.IsNotChangeLevel() is true,
	/// and only then snaps to the start size and eases to the target size with the same cosine
	/// curve.
	/// </summary>
	IEnumerator CameraSizeEvent(float _delay)
	{
		
		yield return new WaitForSeconds(_delay);
		while (LoadingManager.IsNotChangeLevel())
		{
			yield return null;
		}
		_camera.orthographicSize = _cameraStartSize;
		float _currnetTime = 0;
		while (true)
		{
			_currnetTime += Time.deltaTime;
			if ( _currnetTime > _cameraInSeconds)
			{
				_camera.orthographicSize = _cameraTargetSize;
				break;
			}
			
			// Example before the resolution division: start 1.6, target 1.0, halfway through gives
			// 1.6 - 0.6 × 0.29 ≈ 1.42.
			_camera.orthographicSize = _cameraStartSize - ((_cameraStartSize - _cameraTargetSize) * (1-Mathf.Cos(_currnetTime / _cameraInSeconds * 0.5f * Mathf.PI)));
			yield return null;
		}
	}

	/// <summary>
	/// Animated counterpart of SetMasterEnableDirect: the character receives MovePosition instead
	/// of an instant placement.
	/// </summary>
	void SetMasterChar(Vector3 _targetPos)
	{
		GameObject _object = GetMasterCharPrefabs(_seasonNum);
		_object.SetActive(true);
		_object.SendMessage("MovePosition", _targetPos);
	}

	void SetMasterEnableDirect(Vector3 _targetPos)
	{
		GameObject _object = GetMasterCharPrefabs(_seasonNum);
		_object.SetActive(true);
		_object.SendMessage("MovePositionDirect", _targetPos);
	}

	/// <summary>
	/// Message entry point so other objects can replay the zoom without the 0.3 s delay used on
	/// enable.
	/// </summary>
	void CameraSizeEventProcess()
	{
		StartCoroutine("CameraSizeEvent", 0f);
	}

}

/// <summary>
/// Carries a battle entry plus a requested level into SetCampaignLobbyData, which may lower the
/// level in place.
/// </summary>
public class CampaignLobbyData
{
	CampaignModeBattleBasic _basic;
	int _stageLevel;

	public CampaignLobbyData(CampaignModeBattleBasic _campaignBasic, int _selectLevel)
	{
		_basic = _campaignBasic;
		_stageLevel = _selectLevel;
	}

	public CampaignModeBattleBasic GetCampaignBattleBasic()
	{
		return _basic;
	}

	public int GetSelectLevel()
	{
		return _stageLevel;
	}

	public void SetSelectLevel(int _selectLevel)
	{
		_stageLevel = _selectLevel;
	}
}

/// <summary>
/// Screen controller that routes chapter selection, prev/next navigation, buff display and the
/// season prologue, mostly by SendMessage to its assigned objects.
/// </summary>
public class CampaignChapterSelect : MonoBehaviour {

	public GameObject _objectInterface;
	public GameObject _objectStageStarter;
	public GameObject _campaignModal;
	public GameObject _chapterTabWindow;
	public GameObject _campaignContain;
	public GameObject _objectQuickButton;
	public GameObject _objectMsgBox;
	public GameObject _objectChapterList;
	public GameObject _objectMainInfo;
	public GameObject _objectPrevButton;
	public GameObject _objectNextButton;
	public GameObject _objectBuffButton;
	public GameObject _objectSeasonStarInfo;
	public GameObject _objectSeasonChangeButton;
    public GameObject _objectLargeTalkWindow;
	public GameObject _objectMainQuestButton;

	CampaignModeChapterBasic _chapterBasic;
	CampaignModeBattleBasic _battleBasic;
	/// <summary>
	/// 1-based chapter index shown by the map; 0 when no chapter could be resolved.
	/// </summary>
	int _currentFocusIndex;


	void OnEnable()
	{
		SetCampaignSeasonMode();
	}

	/// <summary>
	/// _battleBasic is looked up from the stage number UserCampaignManager gives for slot 0 of this
	/// season. It caps forward navigation and supplies the season used for the prologue check.
	/// </summary>
	void SetCampaignSeasonMode()
	{
		int _season = UserCampaignManager.GetLastSelectModeSeason();
		int _chapterNumber = UserCampaignManager.GetStageNumber(_season, 0);
		_battleBasic = CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(_chapterNumber, true);
		if (_season == 1 && IssueManager.IsNewOpenMenu(LobbyButtonType.LBT_CAMPAIGN))
		{
			IssueManager.SetNewOpenState(LobbyButtonType.LBT_CAMPAIGN, 0);
		}
			
		// Clears coroutines from a previous enable so a stale EnableEvent or focus routine cannot
		// fire after the season changed.
		StopAllCoroutines();
		UpdateBuff();
		StartCoroutine("EnableEvent");

		// Season 0 gets the base campaign track; every other season value gets the season-2 track.
		if (_season == 0)
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeCampaign);
		}
		else
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeCampaignSeason2);
		}
	}

	void OnDisable()
	{
		// While LoadingManager.IsNotChangeLevel() is true, disabling tears nothing down and leaves
		// the interface, modal and mode state as they are.
		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}
		StopAllCoroutines();
		_objectInterface.SetActive(false);
		_campaignModal.SetActive(false);

		UserCampaignManager.SetCampaignModeState(CampaignModeState.CMS_DEFAULT);

		if (LoadingManager.IsNotChangeLevel() == false)
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
		}
	}

	/// <summary>
	/// The 0.3 s wait matches the delay the chapter list's zoom uses on enable, so the interface
	/// appears alongside the camera move.
	/// </summary>
	IEnumerator EnableEvent()
	{
		yield return new WaitForSeconds(0.3f);
		_objectInterface.SetActive(true);
		int _lastSelectModeSeason = UserCampaignManager.GetLastSelectModeSeason();
		SetSeasonTypeInfo(_lastSelectModeSeason);
		StartCoroutine("FocusNextChapter");
		UpdateBuff();
		_objectMainQuestButton.SendMessage("GetCurrentMission", _lastSelectModeSeason);
		CheckSeasonStroy(_lastSelectModeSeason);
	}

	/// <summary>
	/// Waits one frame so the chapter list's own OnEnable can start its rebuild before a focus
	/// request reaches it.
	/// </summary>
	IEnumerator FocusNextChapter()
	{
		yield return null;
		int _lastSelectSeaon = UserCampaignManager.GetLastSelectModeSeason();
		int _lastChapterIndex = 0;
		CampaignModeBattleBasic _basic = CampaignModeData.Data(_lastSelectSeaon).GetCampaignBattleBasicByNumber(UserCampaignManager.GetLastPlayStageNumber(_lastSelectSeaon), true);

		// When the last played stage is not found, _lastChapterIndex stays 0, which greys out the
		// prev button and focuses nothing.
		if (_basic == null)
		{
			GameUtil.Log("FocusNextChapter StageBasic is null" + UserCampaignManager.GetLastPlayStageNumber(_lastSelectSeaon).ToString());
		}
		else if (UserCampaignManager.GetCampaignModeState() == CampaignModeState.CMS_NEXTCHAPTEREVENT)
		{
			UserCampaignManager.SetCampaignModeState(CampaignModeState.CMS_DEFAULT);
			// After a chapter-clear event the focus moves one chapter ahead, e.g. last played in
			// chapter 3 focuses chapter 4; the list ignores it when chapter 4 does not exist.
			_lastChapterIndex = _basic._chapterIndex + 1;
			_objectChapterList.SendMessage("SetFocusChapterByChapterIndex", _lastChapterIndex);
		}
		else
		{
			_lastChapterIndex = _basic._chapterIndex;
			_objectChapterList.SendMessage("SetFocusChapterByChapterIndex", _lastChapterIndex);
		}

		SetMoveButton(_lastChapterIndex);
	}

	void SetFocusChapter(int _chapterIndex)
	{
		StartCoroutine("ForcusChapterByIndex", _chapterIndex);
	}

	/// <summary>
	/// Waits for the list, then for the interface, to be active so neither message is lost on an
	/// inactive object.
	/// </summary>
	IEnumerator ForcusChapterByIndex(int _chapterIndex)
	{
		while (_objectChapterList.activeInHierarchy == false)
		{
			yield return null;
		}
		_objectChapterList.SendMessage("SetFocusChapterByChapterIndex", _chapterIndex);

		while (_objectInterface.activeInHierarchy == false)
		{
			yield return null;
		}
		SetMoveButton(_chapterIndex);
	}
	
	/// <summary>
	/// Opens the stage modal for a chapter. In the default or select-chapter state the level
	/// becomes the chapter's lock level; otherwise the stored level is kept unless it exceeds the
	/// lock level. Example: lock 2 with stored 3 stores and uses 2.
	/// </summary>
	void OnSelectChapter(CampaignModeChapterBasic _basic)
	{
		_chapterBasic = _basic;
		UserCampaignManager.SetSelectChapterNumber(_chapterBasic._seasonType, _chapterBasic._index);
		int _lockLevel = UserCampaignManager.LockLevel(_chapterBasic);
		CampaignModeBattleBasic _selcetBasic = null;
		_campaignModal.SetActive(true);

		if (UserCampaignManager.GetCampaignModeState() == CampaignModeState.CMS_DEFAULT || 
		    UserCampaignManager.GetCampaignModeState() == CampaignModeState.CMS_SELECTCHAPTER)
		{
			UserCampaignManager.SetSelectChapterLevel(_chapterBasic._seasonType, (StageLevelValue)_lockLevel);	
		}
		else
		{
			int _SelcetValue = (int)UserCampaignManager.GetSelectChapterLevel(_chapterBasic._seasonType);
			if (_lockLevel >= _SelcetValue)
			{
				_lockLevel = _SelcetValue;
			}
			else
			{
				UserCampaignManager.SetSelectChapterLevel(_chapterBasic._seasonType, (StageLevelValue)_lockLevel);
			}
		}

		// The stage shown is picked from the chapter at the final level; when none is returned the
		// tab still updates but the stage panel keeps its previous target.
		_selcetBasic = CampaignModeData.Data(_chapterBasic._seasonType).SelectBattleAbleStage(_chapterBasic, (StageLevelValue)_lockLevel);

		_chapterTabWindow.SendMessage("OnFixedSelect", _lockLevel);
		if (_selcetBasic != null)
		{
			_campaignContain.SendMessage("SetTargetStageByBasic", _selcetBasic);
		}
		UserCampaignManager.SetCampaignModeState(CampaignModeState.CMS_DEFAULT);
	}

	/// <summary>
	/// Same flow as OnSelectChapter for a known stage, clamping the requested level down: requested
	/// 3 with lock 1 becomes 1, and the data object is changed in place.
	/// </summary>
	void SetCampaignLobbyData(CampaignLobbyData _data)
	{
		CampaignModeBattleBasic _basic = _data.GetCampaignBattleBasic();
		_chapterBasic = CampaignModeData.Data(_basic._seasonType).GetChapterBasicbyIndex(_basic._chapterIndex);
		UserCampaignManager.SetSelectChapterNumber(_basic._seasonType, _chapterBasic._index);
		_campaignModal.SetActive(true);
		int _lockLevel = UserCampaignManager.LockLevel(_chapterBasic);
		if (_lockLevel < _data.GetSelectLevel())
		{
			_data.SetSelectLevel(_lockLevel);
		}
		UserCampaignManager.SetSelectChapterLevel(_basic._seasonType, (StageLevelValue)_data.GetSelectLevel());
		_chapterTabWindow.SendMessage("OnFixedSelect", _data.GetSelectLevel());
		_campaignContain.SendMessage("SetTargetStageByBasic", _data.GetCampaignBattleBasic());
		UserCampaignManager.SetCampaignModeState(CampaignModeState.CMS_DEFAULT);
	}

	void SendMessageBox(MessageBoxData _data)
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", _data);
	}

	void SelectTabIndex(int _index)
	{
	}

	void SelectLastTab()
	{
	}

	void CurrentSelectIndex(int _index)
	{

	}



	public void OnQuickStartButtonClick()
	{
		_objectStageStarter.SendMessage("QuickStart");
	}

	/// <summary>
	/// Next is greyed out at the chapter of _battleBasic, the current progress limit; prev is
	/// greyed out at chapter 1 or below.
	/// </summary>
	void SetMoveButton(int _index)
	{
		_currentFocusIndex = _index;
		if (_battleBasic != null && 
		    _currentFocusIndex == _battleBasic._chapterIndex)
		{
			_objectNextButton.SendMessage("SetButtonEnableColor", NguiButtonState.NBS_DISABLE);
		}
		else
		{
			_objectNextButton.SendMessage("SetButtonEnableColor", NguiButtonState.NBS_NORMAL);
		}
		if (_currentFocusIndex <= 1)
		{
			_objectPrevButton.SendMessage("SetButtonEnableColor", NguiButtonState.NBS_DISABLE);
		}
		else
		{
			_objectPrevButton.SendMessage("SetButtonEnableColor", NguiButtonState.NBS_NORMAL);
		}
	}

	/// <summary>
	/// Moves one chapter back and pans the map; does nothing at chapter 1.
	/// </summary>
	public void OnClickPrevChapter()
	{
		if (_currentFocusIndex > 1 )
		{
			_currentFocusIndex--;
		}
		else
		{
			return;
		}

		SetMoveButton(_currentFocusIndex);
		_objectChapterList.SendMessage("StartChapterMovingEvent", _currentFocusIndex);
	}

	/// <summary>
	/// Forward moves stop at the progress chapter and at the season's chapter count, whichever
	/// comes first.
	/// </summary>
	public void OnClickNextChapter()
	{
		if (_battleBasic == null || 
		    _currentFocusIndex == _battleBasic._chapterIndex)
		{
			return;
		}
		if (_currentFocusIndex < CampaignModeData.Data(_battleBasic._seasonType).GetChapterBasicCount())
		{
			_currentFocusIndex++;
		}
		else
		{
			return;
		}

		SetMoveButton(_currentFocusIndex);
		_objectChapterList.SendMessage("StartChapterMovingEvent", _currentFocusIndex);
	}

	/// <summary>
	/// Sums three buff sources; the button shows when any is positive, but is refreshed only when
	/// active in the hierarchy, since a parent may still be hidden.
	/// </summary>
	void UpdateBuff()
	{
		int _count = EventDateManager.GetEventCountByEventType(EventDateInfo.EventType.ET_CAMPAIGN_BUFF) + UseItemInvenManager.GetBuffCount(BuffType.BFT_EVENTBOOSTER_CAMPAIGN_BUFF) + WeekBoostData.GetWeekBoostTotalCountByHappenDay(WeekBoostData.CrrentWeek);
		if (_count > 0)
		{
			_objectBuffButton.SetActive(true);
			if (_objectBuffButton.activeInHierarchy == true)
			{
				_objectBuffButton.SendMessage("UpdateBuff");
			}
		}
		else
		{
			_objectBuffButton.SetActive(false);
		}
	}

	/// <summary>
	/// The season-change button always points to the other of the two seasons and is hidden for any
	/// other season value.
	/// </summary>
	void SetSeasonTypeInfo(int _setSeason)
	{
		_objectSeasonStarInfo.SetActive(true);
		_objectSeasonStarInfo.SendMessage("SetSeasonInfo", _setSeason);
		_objectSeasonChangeButton.SetActive(true);
		switch ((CampaignModeSeasonType)_setSeason)
		{
		case CampaignModeSeasonType.CMST_SEASON_1:
			_objectSeasonChangeButton.SendMessage("SetSeasonType", CampaignModeSeasonType.CMST_SEASON_2);
			break;
		case CampaignModeSeasonType.CMST_SEASON_2:
			_objectSeasonChangeButton.SendMessage("SetSeasonType", CampaignModeSeasonType.CMST_SEASON_1);
			break;
		default:
			_objectSeasonChangeButton.SetActive(false);
			break;
		}
	}


	/// <summary>
	/// Plays the season prologue once: the talk is marked cleared before it is shown, so it will
	/// not repeat. The early return skips the fade-out, and the camera zoom then waits for
	/// SeasonStroyEndTalk.
	/// </summary>
	void CheckSeasonStroy(int _checkSeason)
	{
		if(UserCampaignManager.IsShowCheckSeasonPrologueStroy(_checkSeason))
		{

			StoryDataBasic _basic = StoryData.GetStoryDataBasicByCode(CampaignModeData.Data(_checkSeason).GetSeasonPrologueStroyCode());
			if (_basic != null)
			{
				if(_battleBasic != null && UserCampaignManager.IsLargeTalkClear(_battleBasic._seasonType, _basic._startTalkStartCode) == false)
				{
					UserCampaignManager.AddLargeTalkClear(_battleBasic._seasonType, _basic._startTalkStartCode, true, true);
					if (_basic.GetStartTalkList().Count > 0)
					{
						_objectLargeTalkWindow.SetActive(true);
						_objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue(_basic.GetStartTalkList(),gameObject, "SeasonStroyEndTalk", true, true));
						return;
					}
				}
			}
		}
		
        BlackScene.instance.SetFadeOut(null, 0.3f);
		
	}

	/// <summary>
	/// Callback named in the LargeTalkValue built in CheckSeasonStroy; replays the map zoom once
	/// the prologue talk ends.
	/// </summary>
	void SeasonStroyEndTalk()
	{
		_objectChapterList.SendMessage("CameraSizeEventProcess");
	}
}
