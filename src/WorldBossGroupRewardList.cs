/*
 * Drives a recycled, scrolling list of group reward rows. Awake creates six hidden row prefabs and
 * registers OnInitializeItem with the UIWrapContent. Initialize, sent when the tab is selected,
 * sets the index range from the reward table and scrolls toward the player's current group.
 * OnInitializeItem turns the wrap content's negative real index into a row number and sends
 * SetData, hiding rows past the last group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBossGroupRewardList : MonoBehaviour 
{
	public GameObject _objectPanel = null;
	private int _maxGroup = 0;

	private int _maxGridItem = 6;

	private UIPanel _uiPanel = null; 

	private UIWrapContent _uiWrapContent = null;

	List<GameObject> _itemList = new List<GameObject>();

	private void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform _transformMe = transform;
		for(int i = 0; i < _maxGridItem; ++i) {
			GameObject _objectGrid = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossGroupRewardGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _transformGrid = _objectGrid.transform;
			_transformGrid.parent = _transformMe;
			_transformGrid.localScale = Vector3.one;
			_transformGrid.localPosition = Vector3.zero;

			_objectGrid.SetActive(false);
			_itemList.Add(_objectGrid);
		}
	}

	private void Initialize()
	{
		WorldBossRewardBasicList _worldBossRewardBasicList = null;
		_worldBossRewardBasicList = WorldBossData.GetWorldBossRewardBasicList();
		if(_worldBossRewardBasicList == null) {
			return;
		}

		_maxGroup = _worldBossRewardBasicList._itemList.Count;

		if(_uiWrapContent != null) {
			// Indices run from -_maxGroup to 0, so scrolling down gives negative real indices;
			// index -_maxGroup becomes row _maxGroup, which OnInitializeItem hides.
			_uiWrapContent.minIndex = -_maxGroup;
			_uiWrapContent.maxIndex = 0;
			StartPosition(WorldBossManager.UserInfo.CurrentGroup);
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

			// Example with itemSize 100, 10 groups and a 400-high view: total 990, limit 590. For
			// position 5, Max(0, 5 - 3) * 100 = 200 is under the limit, so the panel moves 200.
			// For position 9, 600 is clamped to 590; that equals the limit, so 6 * 100 - 400 = 200
			// is subtracted and the rows start at 390.
			float _totalScrollSize = _maxGroup * _uiWrapContent.itemSize - 10;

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
		// Waits one frame so the placement runs after the rest of the current frame; rows are then
		// stacked downward from -_pos in itemSize steps and refreshed.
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
		// Skipped while the list is inactive, so rows are filled only when it is shown.
		if(gameObject.activeInHierarchy == false) {
			return;
		}

		int _index = Mathf.Abs(_realIndex);

		if(_index < _maxGroup) {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", _index);

			if(_index + 1 == _maxGroup) {
				_objectGrid.SendMessage("SetLastGroup");
			}
		} else {
			_objectGrid.SetActive(false);
		}
	}
}
