/*
 * Drives the scrolling list of duel reward rows through an NGUI UIWrapContent. Awake creates a
 * fixed set of DuelRankingRewardItem rows that the wrap content recycles, and OnEnable binds the
 * per-mode init callback and index range. SetDuelRewardGridInfoType picks the info type, scrolls
 * to a start row near the player's current tier and refreshes every row. Each init callback maps a
 * row's real index to a tier and sends the row its tier index, info type and tier data in that
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DuelRewardGridList : MonoBehaviour {
public GameObject _objectPanel;

private List<DuelBattleTierBasic> _duelTierBasicList;
private List<NewStarDuelTierBasic> _newStarDuelTierBasicList;

private int _currentTierIndex = 0;
private UIWrapContent _uiWrapContent;

private DuelRewardGridInfoType _infoType;

// 미리 만들어진 Grid
private List<GameObject> _itemList = new List<GameObject>();

private int _maxScreenCount = 5;

private void Awake() {
	if (_duelTierBasicList == null) {
		_duelTierBasicList = DuelModeData.GetTierBasicList();
	}

	if (_newStarDuelTierBasicList == null) {
		_newStarDuelTierBasicList = NewStarDuelData.GetTierBasicList();
	}

	_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
	
	// Rows are sized for the longer of the two tier lists: at least 5, or about half the tier
	// count, e.g. 20 tiers give (int)(20 * 0.51) = 10 rows and 6 tiers give 5.
	int _listCount = _duelTierBasicList.Count < _newStarDuelTierBasicList.Count ? _newStarDuelTierBasicList.Count : _duelTierBasicList.Count;
	int _createCount = Mathf.Max(_maxScreenCount, (int)(_listCount * 0.51f));	

	Transform _transform = transform;
	for (int i = 0; i < _createCount; ++i) {
		GameObject _object = Instantiate(Resources.Load("Prefabs/DuelGUI/DuelRankingRewardItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		
		Transform _objectTransform = _object.transform;
		_objectTransform.parent = _transform;
		_objectTransform.localScale = Vector3.one;
		_objectTransform.localPosition = Vector3.zero;
		_object.SetActive(false);
		
		_itemList.Add(_object);
				
	}
}

private void OnEnable() {
	if (BattlePlayManager.IsDuelBattleMainMode()) {
		_uiWrapContent.onInitializeItem = OnInitializeDuelItem;
		// Indexes run from -(count - 1) up to 0, so real indexes are negative and their absolute
		// value is the tier list position.
		_uiWrapContent.minIndex = -(_duelTierBasicList.Count - 1);
		_uiWrapContent.maxIndex = 0;
	}
	else if (BattlePlayManager.IsNewStarDuelMainMode()) {
		_uiWrapContent.onInitializeItem = OnInitializeNewStarDuelItem;
		_uiWrapContent.minIndex = -(_newStarDuelTierBasicList.Count - 1);
		_uiWrapContent.maxIndex = 0;
	}
}

private void SetDuelRewardGridInfoType(DuelRewardGridInfoType _type) {
	_infoType = _type;

	int _startIndex = 0;
	int _length = 0;

	if (BattlePlayManager.IsDuelBattleMainMode()) {
		var _currentTier = DuelModeManager.GetCurrentDuelTierBasic();
		_currentTierIndex = _currentTier._index;
		_length = _duelTierBasicList.Count;
	}
	else if(BattlePlayManager.IsNewStarDuelMainMode()) {
		var _currentTier = NewStarDuelManager.GetCurrentDuelTierBasic();
		_currentTierIndex = _currentTier._index;
		_length = _newStarDuelTierBasicList.Count;
	}

	// Weekly lists start one row above the current tier, and other lists up to three rows above
	// but not below 0. The start is then capped at length minus 5 so a full screen fits, e.g. tier
	// 10 of 12 in the weekly list gives min(9, 7) = 7.
	if (_infoType == DuelRewardGridInfoType.WeeklyRewardList) {
		_startIndex = _currentTierIndex - 1;
	}
	else {
		_startIndex = Mathf.Max(0, _currentTierIndex - 3);
	}

	StartPosition(Mathf.Min(_startIndex, _length - _maxScreenCount));
	_uiWrapContent.UpdateAllItem();
}

// 웹에서의 RepositionMenu 함수의 역할이 _index번째의 객체가 맨위로 보여지게 하기 때문에 해당 함수의 처리 일부를 수정.
private void StartPosition(int _position) {
	// Child positions are reset before the panel is moved by the start row times the item size.
	gameObject.SendMessage("ResetChildPositions");

	// panel로 view를 저장한다.
	if (_objectPanel) {
		_objectPanel.SendMessage("Init");
		// _index번째의 객체가 맨위에 보여지도록 한다.
		_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
	}
}

// 노멀 데이타
private void OnInitializeDuelItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
	
	if (gameObject.activeInHierarchy == false) {
		return;
	}

	// A real index of -3 gives list position 3; positions past the end of the list leave the row
	// untouched.
	int _listIndex = Mathf.Abs(_realIndex);

	if (_listIndex >= _duelTierBasicList.Count) {
		return;
	}

	_objectGrid.SetActive(true);

	// The current tier index is sent only for the weekly list, where the row uses it to pick the
	// highlight, and it is sent before the tier data that fills the row.
	if(_infoType == DuelRewardGridInfoType.WeeklyRewardList) {
		_objectGrid.SendMessage("CurrentTierIndex", _currentTierIndex);
	}
		
	_objectGrid.SendMessage("SetDuelRewardGridInfoType", _infoType);
	_objectGrid.SendMessage("SetDuelBattleTierBasic", _duelTierBasicList[_listIndex]);
}

// 신성지역 데이타.
private void OnInitializeNewStarDuelItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
	if (gameObject.activeInHierarchy == false) {
		return;
	}

	// Same mapping as OnInitializeDuelItem, over the new-star tier list.
	int _listIndex = Mathf.Abs(_realIndex);

	if (_listIndex >= _newStarDuelTierBasicList.Count) {
		return;
	}

	_objectGrid.SetActive(true);

	if (_infoType == DuelRewardGridInfoType.WeeklyRewardList) {
		_objectGrid.SendMessage("CurrentTierIndex", _currentTierIndex);
	}

	_objectGrid.SendMessage("SetDuelRewardGridInfoType", _infoType);
	_objectGrid.SendMessage("SetNewStarDuelTierBasic", _newStarDuelTierBasicList[_listIndex]);
}
}
