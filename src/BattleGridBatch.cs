/*
 * Lays out one team's battle grid and its character objects, then relays formation, target,
 * selection and deck-set events to them through SendMessage. CreateBatch must run first: it builds
 * or reuses grid cells column by column and stores their local and world positions. CreateChar
 * then places the character object for each BattleCharData at the cell with the same index. Most
 * handlers read the team list from BattlePlayManager and assume its indices line up with
 * _itemGridList. Cells stay pooled in _itemGridList. Cells hidden from the opponent's grid are
 * pushed far along z instead of being removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Carries the targets of one wounded or beneficial effect, together with the seconds value passed
/// on to each target's grid cell.
/// </summary>
public struct BattleGridValue
{
	public List<BattleCharData> _targetList;
	public float _seconds;

	public BattleGridValue(List<BattleCharData> _list, float _sec)
	{
		this._seconds = _sec;
		this._targetList = _list;
	}
}

public class BattleGridBatch : MonoBehaviour
{
	/// <summary>
	/// Per-column x spacing. _moveHeight is the y step per row, and _moveWidhtToHeight adds an x
	/// shift per row, which slants each column.
	/// </summary>
	public float _moveWidth = 0;
	public float _moveHeight = 0;
	public float _gridZPos = 450;
	public float _moveWidhtToHeight = 0;
	public Vector3 _itemRotate;
	public TeamType _teamType;
	public GameObject _objectGameManager;
	public GameObject _objectBottomPoint;
	public GameObject _objectUnionGrid;

	/// <summary>
	/// Added to z for cells hidden from a non-owner grid, which places them far behind the visible
	/// cells.
	/// </summary>
	private const float GRIDITEM_HIDE_OFFSET = 10000f;

	/// <summary>
	/// Set through SetOwner. When it is false, IsGridItemHide consults BattlePlayManager, and world
	/// boss cells get their own prefab.
	/// </summary>
	private bool _ownerGrid;
	private int _maxHeightLine;
	/// <summary>
	/// Written by ChangeBattleReadyState. OnOwnerCharDeckIn reads it to decide whether to show
	/// cost.
	/// </summary>
	private BattleReadyState _battleReadyState;

	/// <summary>
	/// Pooled cells, indexed by grid index. The position lists below are filled in the same order
	/// by CreateBatch, and the character list is filled in the same order by CreateChar.
	/// </summary>
	private List<GameObject> _itemGridList = new List<GameObject>();
	private List<GameObject> _itemGridCharList = new List<GameObject>();
	private List<GameObject> _itemGridAddList = new List<GameObject>();
	private List<Vector3> _itemGridPosList = new List<Vector3>();
	private List<Vector3> _itemGridNoneLocalPosList = new List<Vector3>();

	private void Awake()
	{
		// Number of rows per column, read once. CreateBatch divides by it, so it must be nonzero
		// before any batch is built.
		_maxHeightLine = BattlePlayManager.GetDeckHeight();
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
	}

	private void SetOwner(bool _owner)
	{
		this._ownerGrid = _owner;
	}

	private void CreateBatch(int _maxGrid)
	{
		Transform _batchTransform = transform;
		// Integer division drops leftover cells. For example, 10 cells with 3 rows give 3 columns,
		// or 9 cells. Indices run down each column first, so column 1, row 2 with 3 rows is index
		// 5.
		int _batch = _maxGrid / _maxHeightLine;
		int _gridIndex = 0;
		for (int _x = 0; _x < _batch; _x++) {
			for (int _y = 0; _y < _maxHeightLine; _y++) {
				_gridIndex = _x * _maxHeightLine + _y;
				// 아이템 생성 위치	
				// z축 기본 depth는 고정으로 _gridZPos 고정(하단부에 위치)
				// 아이템의 지그재그 형식으로 배열 하기위해 position은 아이템 가로축 전체 갯수 기준으로 하여 y축 X간격의 높이값을 주어 - x_value
				// 지그재그는 배열이 동일함을 보여주기위해 - y_value(알파벳 대문자 'Z'모양처럼 보여줌)
				float _itemAddZDepth = 0;
				// On the opponent's grid, a world boss cell uses its own prefab, never takes a
				// pooled cell, and is exempt from the hide offset.
				bool _isWorldBossItem = (WorldBossManager.IsWorldBossGridItem(_gridIndex) && !_ownerGrid);
				if( IsGridItemHide() && (_isWorldBossItem == false) )
				{
					_itemAddZDepth = GRIDITEM_HIDE_OFFSET;
				}

				// 생성할때 미리 만들어놓은 숨겨진 배치를 재활용하여 그려줌
				GameObject _itemGrid = null;
				if(( _gridIndex < _itemGridList.Count ) && ( _isWorldBossItem == false ))
				{
					_itemGrid = _itemGridList[_gridIndex];
				}
				
				if (_itemGrid == null)
				{
					if(_isWorldBossItem)
					{
						_itemGrid = GameUtil.GetPrefabs("Prefabs/Play/BattleGridItemWorldBoss", _batchTransform);
					}
					else
					{
						_itemGrid = GameUtil.GetPrefabs("Prefabs/Play/BattleGridItem", _batchTransform);
					}
					
					_itemGridList.Add(_itemGrid);
				}

				Transform _gridTransform = _itemGrid.transform;
				// x = _moveWidhtToHeight * row + column * _moveWidth, and y = _moveHeight * row. z
				// drops 0.001 for every position already stored. With the default 450, the fifth
				// cell gets 449.996, or 10449.996 when it is hidden.
				_gridTransform.localPosition = new Vector3(_moveWidhtToHeight * _y + _x * _moveWidth, _moveHeight * _y, _gridZPos - (0.001f * _itemGridPosList.Count) + _itemAddZDepth);
				_gridTransform.localScale = Vector3.one;
				_gridTransform.localRotation = Quaternion.identity;
				// Resetting to identity first makes _itemRotate absolute, so it does not pile up
				// when a cell is reused.
				_gridTransform.Rotate(_itemRotate);

				_itemGrid.SetActive(true);
				// The cell learns its team, index and event target before any later message can
				// depend on them.
				_itemGrid.SendMessage("SetTeam", _teamType);
				_itemGrid.SendMessage("SetGrid", _gridIndex);
				_itemGrid.SendMessage("SetEventTrigger", _objectGameManager);

				// y축 180도 회전 됬을때
				if (_itemRotate.y == 180)
				{
					_itemGrid.SendMessage("ReverseDepth");
				}

				// local position 저장
				_itemGridPosList.Add(new Vector3(_gridTransform.localPosition.x, _gridTransform.localPosition.y, 0));
				// none local position 저장
				_itemGridNoneLocalPosList.Add(_gridTransform.position);
			}
		}

		// The stored position has z set to 0. The game manager gets the world positions only after
		// every cell is placed.
		_objectBottomPoint.transform.position = _itemGridPosList[_itemGridPosList.Count - 1];
		SetGameGridTouchTargetLineGridPos();
	}
	
	/// <summary>
	/// Pairs the i-th BattleCharData with the i-th grid cell and reuses pooled character objects.
	/// Entries past the cell count get no object, but the full list is still forwarded at the end.
	/// </summary>
	private void CreateChar(List<BattleCharData> _battleCharList)
	{
		Transform _charTransform = transform;
		for ( int i=0; i<_battleCharList.Count ; ++i )
		{
			if( i < _itemGridPosList.Count){

				// 캐릭터 위치
				Vector3 _localPos = _itemGridPosList[i];
				GameObject _itemGrid = _itemGridList[i];
				BattleCharData _battleCharData = _battleCharList[i];
			
				// 생성할 아이템
				GameObject _itemGridChar = null;
				if( i < _itemGridCharList.Count ){
					_itemGridChar = _itemGridCharList[i];
				}

				if( _itemGridChar == null )
				{
					_itemGridChar = GameUtil.GetPrefabs("Prefabs/Play/BattleGridChar", _charTransform);
					_itemGridCharList.Add(_itemGridChar);
				}
			
				// 아이템 생성 위치	
				_itemGridChar.transform.localPosition = _localPos + new Vector3(0, -6,-10 + (i / _maxHeightLine + -50 * (i % _maxHeightLine)));

				_itemGridChar.transform.localScale = Vector3.one;
				_itemGridChar.transform.localRotation = Quaternion.identity;
				_itemGridChar.transform.Rotate(_itemRotate);
				_itemGridChar.SetActive(true);


				// 추가 depth 표시 넣어줌
				GameObject _itemGridAdditive = null;
				// The cell's first GridItemListOut item becomes the character's additive overlay,
				// as BattleCharUnionFlicker expects, and it starts hidden. _itemGridAddList
				// matches grid indices only when every cell has that component.
				GridItemListOut _gridItemList = GameUtil.GetSafeComponent<GridItemListOut>(_itemGrid);
				if( _gridItemList != null )
				{
					_itemGridAdditive = _gridItemList.GetItem(0);
					_itemGridChar.SendMessage("AddGridAdditive", _itemGridAdditive);
					_itemGridAdditive.SetActive(false);
					_itemGridAddList.Add(_itemGridAdditive);
				}

				if (_itemRotate.y == 180)
				{
					// depth 조절
					_itemGridChar.SendMessage("ReverseDepth");
					_itemGridChar.SendMessage("ReverseRotate");
				}

				// 캐릭터 팀 정보 및 소유권 표시 설정
				_itemGridChar.SendMessage("SetTeam", _teamType);
				_itemGridChar.SendMessage("SetOwner", _ownerGrid);
				_itemGridChar.SendMessage("SaveDefaultColor");
				// This group of messages runs for every slot, whether or not the slot holds a
				// living character.
				_itemGridChar.SendMessage("SetDepthZero");

				// 캐릭터 없을때
				if (_battleCharData.GetChar() == null || _battleCharData.GetCurrentHealth() <= 0)
				{
					_itemGridChar.SendMessage("SetDirectDie");
					_itemGridChar.SendMessage("SetSequenceHide");
					_itemGridChar.SendMessage("SetSelectingHide");
					_itemGridChar.SendMessage("SetCostHide");

					_battleCharData.SetCharObject(_itemGridChar);
				}
				else
				{					
					// A living character needs a skill here, because its turn seconds are read
					// without a null check.
					_battleCharData.SetEventTriggerObject(_objectGameManager);
					_itemGridChar.SendMessage("SetActiveSeconds", _battleCharData.GetSkill().GetTurnSeconds());

					_itemGridChar.SendMessage("SetBattleCharData", _battleCharData);
					_itemGridChar.SendMessage("SetCharDisabledShow");

					//발사체 생성
					this.CreateProjectiles(_battleCharData);

					_itemGridChar.SendMessage ("InactiveObject");
				}
			}
		}

		// Both messages go to this object's own components and carry the full list.
		this.gameObject.SendMessage("SetBattleCharList", _battleCharList);
		this.gameObject.SendMessage("SetGridAdditive", _itemGridAddList);

		//생성 후 셋팅 callback
		StartCoroutine("CreateAfterSet", _battleCharList);
	}

	/// <summary>
	/// Stops when the projectile type is 0 or the team's projectile name is empty or "none".
	/// Otherwise it loads the prefab from the bundle, resets it, hands it to the character object
	/// and the data, and leaves it inactive. A failed load is only logged.
	/// </summary>
	private void CreateProjectiles(BattleCharData _battleCharData) {

		SkillBasic _skill = _battleCharData.GetSkill();
		if ( _battleCharData.GetSkillDesignBasic()._projectilesType == 0 ) {
			return;
		}
		if( string.IsNullOrEmpty(_battleCharData.GetSkillDesignBasic().GetProjectilesNameByTeam(_teamType)) == true ) {
			return;
		}
		if (_battleCharData.GetSkillDesignBasic().GetProjectilesNameByTeam (_teamType) == "none") {
			return;
		}
		GameObject _itemProjectiles = ResourceManager.LoadBundleToGameObject( 
			BundleType.Prefab, 
			_battleCharData.GetSkillDesignBasic().GetProjectilesNameByTeam(_teamType));

		if( _itemProjectiles == null ) {
			GameUtil.Log("CreateProjectiles _itemProjectiles is null == DesignCode : " + _skill._designCode 
			              + "_projectilesName : " + _battleCharData.GetSkillDesignBasic().GetProjectilesNameByTeam(_teamType) + 
			             " _type : " + _battleCharData.GetSkillDesignBasic()._projectilesType);
			return;
		}

		
		Transform _skillTransform = _itemProjectiles.transform;
		_skillTransform.localPosition = Vector3.zero;
		_skillTransform.localScale = Vector3.one;
		// Rotate is relative, so _itemRotate is added on top of the loaded prefab's own rotation.
		_skillTransform.Rotate(_itemRotate);
		if( _itemProjectiles.activeSelf == false ) {
			_itemProjectiles.SetActive(true);
		}
		
		_battleCharData.GetCharObject().SendMessage("SetProjectiles", _itemProjectiles);
		_battleCharData.SetProjectilesObject(_itemProjectiles);

		_itemProjectiles.SetActive(false);
	}
	
	private IEnumerator CreateAfterSet(List<BattleCharData> _battleCharList)
	{
		yield return null;

		for ( int i=0; i<_battleCharList.Count ; ++i ){

			if(_battleCharList[i].IsDie()){
				continue;
			}
							
			_battleCharList[i].CreateBatchBuffSet();
			_battleCharList[i].CreateObjectAfterSet();
		}
	}
	
	/// <summary>
	/// Grid indices outside the pooled cells are ignored.
	/// </summary>
	private void SetGridTargetObjectStop(BattleCharData _battleCharData)
	{
		if (_battleCharData.GetGridIndex() < 0 || _battleCharData.GetGridIndex() >= _itemGridList.Count) {
			return;
		}
		
		_itemGridList[_battleCharData.GetGridIndex()].SendMessage("StopGridObject");
	}
	
	/// <summary>
	/// Each valid target's cell receives SetWounded with the shared seconds. Null targets and
	/// indices outside the grid are skipped.
	/// </summary>
	private void SetGridTargetWoundedList(BattleGridValue _targetGridValue)
	{
		if (_targetGridValue._targetList == null) {
			return;
		}
		
		if (_targetGridValue._targetList.Count == 0) {
			return;
		}

		int _maxGrid = _itemGridList.Count;
		for (int i = 0, imax = _targetGridValue._targetList.Count; i < imax; i++) {
			if (_targetGridValue._targetList[i] == null) {
				continue;
			}
			
			if (_targetGridValue._targetList[i].GetGridIndex() < 0) {
				continue;
			}
			
			if (_targetGridValue._targetList[i].GetGridIndex() >= _maxGrid) {
				continue;
			}
			
			_itemGridList[_targetGridValue._targetList[i].GetGridIndex()].SendMessage("SetWounded", _targetGridValue._seconds);
		}
	}

	/// <summary>
	/// Same filtering as SetGridTargetWoundedList, but sends SetBeneficial instead.
	/// </summary>
	private void SetGridTargetBeneficialList(BattleGridValue _targetGridValue)
	{
		if (_targetGridValue._targetList == null) {
			return;
		}
		
		if (_targetGridValue._targetList.Count == 0) {
			return;
		}
		
		int _maxGrid = _itemGridList.Count;
		for (int i = 0, imax = _targetGridValue._targetList.Count; i < imax; i++) {
			if (_targetGridValue._targetList[i] == null) {
				continue;
			}
			
			if (_targetGridValue._targetList[i].GetGridIndex() < 0) {
				continue;
			}
			
			if (_targetGridValue._targetList[i].GetGridIndex() >= _maxGrid) {
				continue;
			}
			
			_itemGridList[_targetGridValue._targetList[i].GetGridIndex()].SendMessage("SetBeneficial", _targetGridValue._seconds);
		}
	}

	private void ChangeBattleReadyState(BattleReadyState _state)
	{
		_battleReadyState = _state;
	}

	/// <summary>
	/// Cells past the end of the character list are left untouched. A living character shows its
	/// type's formation, and an empty or dead slot shows the default.
	/// </summary>
	private void OnDeckGridFormationShow()
	{
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		if (_charList != null) {
			for (int i = 0; i < _itemGridList.Count; i++) {
				if (i < _charList.Count) {
					if (_charList[i].GetChar() != null && !_charList[i].IsDie()) {
						_itemGridList[i].SendMessage("SetCharacterFormation", _charList[i].GetChar()._type);
					} else {
						_itemGridList[i].SendMessage("SetDefaultFormation");
					}
				}
			}
		}
	}

	private void OnDeckGridFormationHide()
	{
		for (int i = 0; i < _itemGridList.Count; i++) {
			_itemGridList[i].SendMessage("SetFormationHide");
		}
	}

	/// <summary>
	/// Returns null when the team list is missing or the index is out of range.
	/// </summary>
	private BattleCharData GetBattleCharData(int _gridIndex)
	{
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		if (_charList == null) {
			return null;
		}
		
		if (_gridIndex < 0 || _gridIndex >= _charList.Count) {
			return null;
		}

		return _charList[_gridIndex];
	}

	/// <summary>
	/// For each side of a swap, it rebinds the character object to the overlay at the data's
	/// current grid index, then refreshes that cell's formation.
	/// </summary>
	private void OnChangeDeckCharPosition(GameGridChangeCharData _gridChangeCharData)
	{
		BattleCharData _leftCharData = GetBattleCharData(_gridChangeCharData._leftGridIndex);
		if (_leftCharData != null && _leftCharData.GetCharObject() != null) {
			_leftCharData.GetCharObject().SendMessage("AddGridAdditive", _itemGridAddList[_leftCharData.GetGridIndex()]);

			if (_leftCharData.GetChar() == null) {
				_itemGridList[_leftCharData.GetGridIndex()].SendMessage("SetDefaultFormation");
			}
			else {
				_itemGridList[_leftCharData.GetGridIndex()].SendMessage("SetCharacterFormation", _leftCharData.GetChar()._type);
			}
		}
		
		BattleCharData _rightCharData = GetBattleCharData(_gridChangeCharData._rightGridIndex);
		if (_rightCharData != null && _rightCharData.GetCharObject() != null) {
			_rightCharData.GetCharObject().SendMessage("AddGridAdditive", _itemGridAddList[_rightCharData.GetGridIndex()]);

			if (_rightCharData.GetChar() == null) {
				_itemGridList[_rightCharData.GetGridIndex()].SendMessage("SetDefaultFormation");
			}
			else {
				_itemGridList[_rightCharData.GetGridIndex()].SendMessage("SetCharacterFormation", _rightCharData.GetChar()._type);
			}
		}
	}

	/// <summary>
	/// The index is not checked, so it must be a valid cell index.
	/// </summary>
	private void OnOwnerCharDeckOut(int _gridIndex)
	{
		_itemGridList[_gridIndex].SendMessage("SetDefaultFormation");
		_itemGridList[_gridIndex].SendMessage("HideSelectingFlicker");
	}

	/// <summary>
	/// Repeats CreateChar's setup for a living character entering the deck. Unlike CreateChar, it
	/// tolerates a missing skill.
	/// </summary>
	private void OnOwnerCharDeckIn(int _gridIndex)
	{
		BattleCharData _battleCharData = GetBattleCharData(_gridIndex);
		if (_battleCharData != null && _battleCharData.GetCharObject() != null) {
			_battleCharData.SetEventTriggerObject(_objectGameManager);
			if (_battleCharData.GetSkill() != null) {
				_battleCharData.GetCharObject().SendMessage("SetActiveSeconds", _battleCharData.GetSkill().GetTurnSeconds());
			}
			_battleCharData.GetCharObject().SendMessage("SetBattleCharData", _battleCharData);

			//발사체 생성
			this.CreateProjectiles(_battleCharData);

			_battleCharData.CreateBatchBuffSet();

			// Both branches hide health and show sequence and disabled state. Only modes outside
			// this list also show the selection marker.
			if( BattlePlayManager.IsDuelBattlePlayMode() == true ||
					BattlePlayManager.IsDuelBattleHistoryMode() == true ||
					BattlePlayManager.IsNewStarDuelPlayMode() == true ||
					BattlePlayManager.IsNewStarDuelHistoryMode() == true ||
					BattlePlayManager.IsPartyRaidMode() == true ||
					BattlePlayManager.IsArenaHistory() == true) {
				_battleCharData.GetCharObject().SendMessage("SetHealthHide");
				_battleCharData.GetCharObject().SendMessage("SetSequenceShow");
				_battleCharData.GetCharObject().SendMessage("SetCharDisabledShow");
			}
			else {
				_battleCharData.GetCharObject().SendMessage("SetHealthHide");
				_battleCharData.GetCharObject().SendMessage("SetSequenceShow");
				// 선택 표시
				_battleCharData.GetCharObject().SendMessage("SetSelectingShow");
				_battleCharData.GetCharObject().SendMessage("SetCharDisabledShow");
			}
			
			// 코스트
			if (_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE || _battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_SELECT || _battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT) {
				_battleCharData.GetCharObject ().SendMessage ("SetCostShow");
			}

			// 일단 배경색 지정해줌
			_battleCharData.GetCharObject().SendMessage ("SetColor", new ColorData ("1*0.86*0.23*1", 0.7f, 0.0f, 0.3f, false, true));

			if (_battleCharData.GetChar() != null) {
				_itemGridList[_battleCharData.GetGridIndex()].SendMessage("SetCharacterFormation", _battleCharData.GetChar()._type);
			}
		}
	}

	/// <summary>
	/// Clears every target flicker first, then flickers the listed characters and cells. Characters
	/// at indices past the list, or with no character, are skipped. Cell indices are not checked,
	/// so each one must be valid.
	/// </summary>
	private void ShowOwnerTargetFlicker(List<int> _targetList)
	{
		HideTargetFlicker();

		int i = 0;
		int imax = _targetList.Count;

		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < imax; i++) {
			if (_targetList[i] < _charList.Count) {
				if (_charList[_targetList[i]].GetChar () == null) {
					continue;
				}
				_charList [_targetList [i]].GetCharObject ().SendMessage ("ShowCharOwnerTargetFlicker");
			}
		}

		for (i = 0; i < imax; i++) {
			_itemGridList[_targetList[i]].SendMessage("ShowOwnerTargetFlicker");
		}
	}

	/// <summary>
	/// Mirrors ShowOwnerTargetFlicker with the enemy message variants.
	/// </summary>
	private void ShowEnemyTargetFlicker(List<int> _targetList)
	{
		HideTargetFlicker();

		int i = 0;
		int imax = _targetList.Count;

		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < imax; i++) {
			if (_targetList[i] < _charList.Count) {
				if (_charList[_targetList[i]].GetChar () == null) {
					continue;
				}
				_charList [_targetList [i]].GetCharObject ().SendMessage ("ShowCharEnemyTargetFlicker");
			}
		}

		for (i = 0; i < imax; i++) {
			_itemGridList[_targetList[i]].SendMessage("ShowEnemyTargetFlicker");
		}
	}

	/// <summary>
	/// Clears the flicker on every slot that holds a character and on every cell. This expects the
	/// team list to be non-null.
	/// </summary>
	private void HideTargetFlicker()
	{
		int i = 0;

		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < _charList.Count; i++) {
			if (_charList [i].GetChar () == null) {
				continue;
			}
			_charList [i].GetCharObject ().SendMessage ("HideCharTargetFlicker");
		}

		for (i = 0; i < _itemGridList.Count; i++) {
			_itemGridList[i].SendMessage("HideTargetFlicker");
		}
	}

	/// <summary>
	/// Does nothing while the arena turn is fixed. Otherwise it resets every movable character to
	/// not selected, and on a touch on this team it flickers every other cell except those holding
	/// arena-fixed characters.
	/// </summary>
	private void OnDragCharChangeSelectingEvent(GameGridTouchData _touchData)
	{
		if (BattlePlayManager.IsArenaFixedTurn () == true) {
			return;
		}

		int i = 0;
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < _charList.Count; i++) {
			if (_charList [i].GetChar () == null) {
				continue;
			}
			if (_charList [i].GetCharObject () == null) {
				continue;
			}
			if (BattlePlayManager.IsArenaFixedChar (_charList [i]) == true) {
				continue;
			}
			_charList [i].GetCharObject ().SendMessage ("Selecting", false);
		}

		if (_touchData.GetTeam() == _teamType) {
			for (i = 0; i < _itemGridList.Count; i++) {
				if (_touchData.GetGridIndex() == i) {
					continue;
				}
		
				// The character list is indexed by cell index here, so it must be at least as long
				// as _itemGridList.
				if (BattlePlayManager.IsArenaFixedChar (_charList [i]) == true) {
					continue;
				}
		
				_itemGridList [i].SendMessage ("ShowSelectingFlicker");
			}
		}
	}

	/// <summary>
	/// Same reset as OnDragCharChangeSelectingEvent, but without flickering any cells.
	/// </summary>
	private void OnDragCharChangeSelectingEventDragTarget(GameGridTouchData _touchData)
	{
		if (BattlePlayManager.IsArenaFixedTurn () == true) {
			return;
		}

		int i = 0;
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < _charList.Count; i++) {
			if (_charList [i].GetChar () == null) {
				continue;
			}
			if (_charList [i].GetCharObject () == null) {
				continue;
			}
			if (BattlePlayManager.IsArenaFixedChar (_charList [i]) == true) {
				continue;
			}
			_charList [i].GetCharObject ().SendMessage ("Selecting", false);
		}
	}
	
	/// <summary>
	/// Unselects every character and clears the flicker on every cell.
	/// </summary>
	private void OnDragCharChangeSelectingEventEnd()
	{
		int i = 0;
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < _charList.Count; i++) {
			if (_charList[i].GetChar() == null) {
				continue;
			}
			if (_charList[i].GetCharObject() == null) {
				continue;
			}
			_charList[i].GetCharObject().SendMessage("UnSelecting");
		}

		for (i = 0; i < _itemGridList.Count; i++) {
			_itemGridList[i].SendMessage("HideSelectingFlicker");
		}
	}
	
	/// <summary>
	/// Unlike OnDragCharChangeSelectingEventEnd, this skips dead characters and leaves cell flicker
	/// untouched.
	/// </summary>
	private void OnDragCharChangeSelectingEventDragTargetEnd()
	{
		int i = 0;
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < _charList.Count; i++) {
			if (_charList[i].GetChar() == null) {
				continue;
			}
			if (_charList[i].GetCharObject() == null) {
				continue;
			}
			if (_charList[i].IsDie()) {
				continue;
			}
			_charList[i].GetCharObject().SendMessage("UnSelecting");
		}
	}

	/// <summary>
	/// On a touch on this team, flickers every other cell that holds a character.
	/// </summary>
	private void OnDragCharSequenceSelectingEvent(GameGridTouchData _touchData)
	{
		if (_touchData.GetTeam() == _teamType) {
			List<BattleCharData> _battleCharList = BattlePlayManager.GetTeamBattleCharList(_teamType);
			for (int i = 0; i < _itemGridList.Count; i++) {
				if (_touchData.GetGridIndex() == i) {
					continue;
				}
			
				if (_battleCharList[i].GetChar() == null) {
					continue;
				}
			
				_itemGridList[i].SendMessage("ShowSelectingFlicker");
			}
		}
	}
	
	private void OnDragCharSequenceSelectingEventEnd()
	{
		for (int i = 0; i < _itemGridList.Count; i++) {
			_itemGridList[i].SendMessage("HideSelectingFlicker");
		}
	}

	/// <summary>
	/// When _isAllShow is false, only occupied cells flicker. Arena-fixed, friend and escort
	/// characters never flicker.
	/// </summary>
	private void OnGridCharSelectShow(bool _isAllShow)
	{
		if (BattlePlayManager.IsArenaFixedTurn () == true) {
			return;
		}
		List<BattleCharData> _battleCharList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (int i = 0; i < _itemGridList.Count; i++) {
			if (_isAllShow == false && _battleCharList[i].GetChar() == null) {
				continue;
			}

			if ( BattlePlayManager.IsArenaFixedChar(_battleCharList[i]) == true ) {
				continue;
			}
			if( _battleCharList[i].IsBattleCharByFriend() == true || _battleCharList[i].IsBattleCharByEscort() == true) {
				continue;
			}

			_itemGridList[i].SendMessage("ShowSelectingFlicker");
		}
	}

	private void OnGridCharSelectHide()
	{
		for (int i = 0; i < _itemGridList.Count; i++) {
			_itemGridList[i].SendMessage("HideSelectingFlicker");
		}
	}

	/// <summary>
	/// The inverse of a character selection: only empty slots and friend characters flicker.
	/// </summary>
	private void OnGridFriendSelectShow()
	{
		List<BattleCharData> _battleCharList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (int i = 0; i < _itemGridList.Count; i++) {
			if (_battleCharList[i].GetChar() != null && _battleCharList[i].IsBattleCharByFriend() == false) {
				continue;
			}

			_itemGridList[i].SendMessage("ShowSelectingFlicker");
		}
	}
	
	private void OnGridFriendSelectHide()
	{
		for (int i = 0; i < _itemGridList.Count; i++) {
			_itemGridList[i].SendMessage("HideSelectingFlicker");
		}
	}
	
	/// <summary>
	/// Puts every character in the selected state and enlarges its sequence marker to 1.3.
	/// OnOwnerCharSequenceStateHide undoes both, back to scale 1.
	/// </summary>
	private void OnOwnerCharSequenceStateShow()
	{
		int i = 0;
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < _charList.Count; i++) {
			if (_charList[i].GetChar() == null) {
				continue;
			}
			if (_charList[i].GetCharObject() == null) {
				continue;
			}
			_charList[i].GetCharObject().SendMessage("Selecting", true);
			_charList[i].GetCharObject().SendMessage("SetSequenceScale", 1.3f);
		}
	}
	
	private void OnOwnerCharSequenceStateHide()
	{
		int i = 0;
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (i = 0; i < _charList.Count; i++) {
			if (_charList[i].GetChar() == null) {
				continue;
			}
			if (_charList[i].GetCharObject() == null) {
				continue;
			}
			_charList[i].GetCharObject().SendMessage("UnSelecting");
			_charList[i].GetCharObject().SendMessage("SetSequenceScale", 1f);
		}
	}

	/// <summary>
	/// Resets the union flicker on all characters, then starts it on those whose indices
	/// CharDeckSetData returns for the set code. Null entries and missing objects are skipped.
	/// </summary>
	private void OnOwnerDeckSetEffectShow(int _setCode)
	{
		OnOwnerDeckSetEffectHide();

		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		List<int> _targetList = CharDeckSetData.GetDeckArrayListBySetCode(_setCode, _charList);

		int i = 0;
		for (i = 0; i < _targetList.Count; i++) {
			BattleCharData _battleCharData = _charList[_targetList[i]];
			if (_battleCharData == null) {
				continue;
			}
			if (_battleCharData.GetCharObject() == null) {
				continue;
			}

			_battleCharData.GetCharObject().SendMessage("ShowCharUnionFlicker");
		}
	}

	private void OnOwnerDeckSetEffectHide()
	{
		List<BattleCharData> _charList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (int i = 0; i < _charList.Count; i++) {
			BattleCharData _battleCharData = _charList[i];
			if (_battleCharData == null) {
				continue;
			}
			if (_battleCharData.GetCharObject() == null) {
				continue;
			}
			
			_battleCharData.GetCharObject().SendMessage("HideCharUnionFlicker");
		}
	}

	/// <summary>
	/// Sends the cells' world positions under a team-specific message. Any team other than
	/// TEAM_BLUE counts as red.
	/// </summary>
	private void SetGameGridTouchTargetLineGridPos()
	{
		if (_teamType == TeamType.TEAM_BLUE) {
			_objectGameManager.SendMessage("SetBlueBattleGridBatchPos", _itemGridNoneLocalPosList);
		}
		else {
			_objectGameManager.SendMessage("SetRedBattleGridBatchPos", _itemGridNoneLocalPosList);
		}


		GameUtil.Log("BattleGridBatch : SetGameGridTouchTargetLineGridPos : " + _teamType);
	}

	/// <summary>
	/// Hiding applies only to the opponent's grid, and only when BattlePlayManager reports it.
	/// </summary>
	private bool IsGridItemHide()
	{
		if( _ownerGrid == false && BattlePlayManager.IsGridItemHide() == true )
		{
			return true;
		}

		return false;
	}

}
