/*
 * Recycled scrolling list of world bosses with one selected boss. Awake creates eleven rows from a
 * prefab, points each row's clicks back here with SetEventTrigger, stores the boss count and calls
 * Initialize; WorldBossInfoWindow also sends Initialize on every enable. Initialize selects the
 * current boss and scrolls toward it, and OnInitializeItem fills or empties rows by absolute real
 * index. OnClickInfo changes the selection, tells the owner window and refreshes each row's focus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBossInfoList : MonoBehaviour 
{
	public GameObject _objectPanel = null;
	public GameObject _objectTextPanel = null;

	private UIPanel _uiPanel = null;
	private UIWrapContent _uiWrapContent = null;

	private GameObject _objectOwnerWindow = null;

	List<GameObject> _itemList = new List<GameObject>();
	int _maxGridItem = 11;

	private int _worldBossCount = -1;

	private int _selectBossCode = -1;

	/// <summary>
	/// Opens the shared CharCardSimpleWindow for the selected boss, activating it before sending
	/// the boss data and then the defaults. Nothing happens if the selected code has no boss entry.
	/// </summary>
	public void OnClickStatInfo()
	{
		WorldBossBasic _worldBossBasic = WorldBossData.GetWorldBossBasic(_selectBossCode);
		if(_worldBossBasic == null) {
			return;
		}

		BattleCharData _battleCharData 
			= new BattleCharData(
					GameUtil.ConvertSimpleByCharCode(_worldBossBasic._bossCharCode, 1, 0));

		GameObject _objectCharCardSimpleWindow = FindObjectManager.instance.GetObject("CharCardSimpleWindow");
		if(_objectCharCardSimpleWindow != null) {
			_objectCharCardSimpleWindow.SetActive(true);
			_objectCharCardSimpleWindow.SendMessage("SetWorldBossSimpleData", _battleCharData);
			_objectCharCardSimpleWindow.SendMessage("SetWorldBossDefaultData");
		}
	}

	private void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		WorldBossRewardBasicList _worldBossRewardBasicList
			= WorldBossData.GetWorldBossRewardBasicList();
		// Without the reward table no rows are created and _worldBossCount stays -1, so
		// OnInitializeItem treats every index as empty.
		if(_worldBossRewardBasicList == null) {
			return;
		}

		Transform _transformMe = transform;
		for(int i = 0; i < _maxGridItem; ++i) {
			GameObject _objectGrid = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossInfoGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _transformGrid = _objectGrid.transform;
			_transformGrid.parent = _transformMe;
			_transformGrid.localScale = Vector3.one;
			_transformGrid.localPosition = Vector3.zero;

			_objectGrid.SendMessage("SetEventTrigger", gameObject);

			_itemList.Add(_objectGrid);
		}

		_worldBossCount = WorldBossData.GetWorldBossBasicCount();

		Initialize();
	}

	private void SetOwnerWindow(GameObject _objectOwner)
	{
		_objectOwnerWindow = _objectOwner;
	}

	private void Initialize()
	{
		WorldBossRewardBasicList _worldBossRewardBasicList = null;
		_worldBossRewardBasicList = WorldBossData.GetWorldBossRewardBasicList();
		if(_worldBossRewardBasicList == null) {
			return;
		}

		if(_uiWrapContent != null) {
			// Keeps at least _maxGridItem indices, so a short boss list still fills all eleven
			// rows.
			_uiWrapContent.minIndex = -Mathf.Max(_maxGridItem, _worldBossCount);
			_uiWrapContent.maxIndex = 0;
			_selectBossCode = WorldBossManager.BossInfo.BossCode;
			// IndexOf returns -1 when the current boss isn't in the list; StartPosition's Max(0,
			// ...) then scrolls to the top.
			StartPosition(WorldBossData.GetWorldBossBasicList()._itemList.IndexOf(WorldBossData.GetWorldBossBasic(_selectBossCode)));
		}
	}

	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");    // UITable을 리셋해준다.
		if(_objectPanel) {

			if(_uiPanel == null) {
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			}

			float _panelHeight = 0.0f;
			_panelHeight = _uiPanel.GetViewSize().y;

			// Example with itemSize 80, 20 bosses and a 400-high view: total 1600, limit 1200.
			// Boss index 12 gives Max(0, 12 - 5) * 80 = 560, which is under the limit, so the
			// panel moves 560 and the rows start at 560.
			float _totalScrollSize = Mathf.Max(_maxGridItem, _worldBossCount) * _uiWrapContent.itemSize;

			float _limitMovePosition = _totalScrollSize - _panelHeight;

			float _movePosition = Mathf.Max(0, _position - (int)(_maxGridItem * 0.5f)) * _uiWrapContent.itemSize;

			float _finalMovePosition = Mathf.Min(_limitMovePosition, _movePosition);

			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", _finalMovePosition);

			if(_finalMovePosition == _limitMovePosition) {
				_finalMovePosition -= _maxGridItem * _uiWrapContent.itemSize - _panelHeight;
			}

			_finalMovePosition = Mathf.Abs(_finalMovePosition);

			// 위치를 이동한다.
			StartCoroutine("RepositionChildItem", _finalMovePosition);
		}
	}

	private IEnumerator RepositionChildItem(float _pos)
	{
		yield return null;

		int i;
		for(i = 0; i < _itemList.Count; ++i) {
			Transform _childTransformBind = _itemList[i].transform;
			_childTransformBind.localPosition = new Vector3(0, -(_pos + (i * _uiWrapContent.itemSize)), 0);
		}
		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false) {
			return;
		}

		int _index = Mathf.Abs(_realIndex);

		// Unlike the group list, rows past the boss count stay active and are only emptied; each
		// filled row receives the selection, so only the row whose boss code matches it shows
		// focus.
		if(_index < _worldBossCount) {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", _index);
			_objectGrid.SendMessage("SetFocus", _selectBossCode);
		} else {
			_objectGrid.SendMessage("SetEmpty");
		}
	}

	private void OnClickInfo(WorldBossBasic _worldBossBasic)
	{
		// Clicking the already selected boss does nothing. The selection changes only while the
		// owner window is active, but the rows are refreshed and the text panel reset either way.
		if(_selectBossCode != _worldBossBasic._bossCode) {
			if(_objectOwnerWindow != null && _objectOwnerWindow.activeInHierarchy == true) {
				_selectBossCode = _worldBossBasic._bossCode;
				_objectOwnerWindow.SendMessage("SetInfo", _worldBossBasic);
			}
			_uiWrapContent.UpdateAllItem();
			_objectTextPanel.SendMessage("Init");
		}
	}
}
