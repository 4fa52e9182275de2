/*
 * Shows the world boss list for training in a UIWrapContent that recycles five row objects. Awake
 * builds the pool, gives each row this object through SetEventTrigger, then runs Initialize, which
 * also runs when the owning window sends it. Initialize reads the boss list, sets the index range,
 * picks the last trained boss code and scrolls toward it through StartPosition and a
 * one-frame-deferred RepositionChildItem. OnClickBoss records a new selection, forwards it to the
 * owner window as SelectBoss, and refreshes every row so the focus follows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBossTrainingGridList : MonoBehaviour {

	public GameObject _objectPanel;

	private UIPanel _uiPanel;
	private UIWrapContent _uiWrapContent;

	private GameObject _objectOwnerWindow;

	private WorldBossBasicList _itemBossList;
	private List<GameObject> _itemList = new List<GameObject>();
	
	private int _maxGridItem = 5;	
	private int _maxScreenCount = 4;

	/// <summary>
	/// -1 until Initialize has read the boss list.
	/// </summary>
	private int _worldBossCount = -1;
	private int _selectBossCode = -1;

	private void Awake() {
		
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform thisTransform = transform;
		
		for(int i = 0; i < _maxGridItem; i++) {
			
			GameObject child = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossTrainingGridItem", typeof(GameObject)) as GameObject, 
			                               Vector3.zero, Quaternion.identity) as GameObject;
			
			Transform t = child.transform;
			t.parent = thisTransform;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
			
			child.SendMessage("SetEventTrigger", gameObject);
			
			_itemList.Add(child);
		}

		Initialize();
	}

	private void SetOwnerWindow(GameObject _objectOwner) {
		_objectOwnerWindow = _objectOwner;
	}

	private void Initialize() {

		_itemBossList = WorldBossData.GetWorldBossBasicList();
		if(_itemBossList == null) {
			return;
		}

		_worldBossCount = _itemBossList._itemList.Count;

		if(_uiWrapContent != null) {
			
			// The range -count to 0 has count + 1 indexes; the extra one is hidden by
			// OnInitializeItem.
			_uiWrapContent.minIndex = -_worldBossCount;
			_uiWrapContent.maxIndex = 0;

			_selectBossCode = WorldBossData.GetLastTrainingBossCode();
			if(_selectBossCode <= 0) {
				// No saved code, 0 or below, falls back to code 1.
				_selectBossCode = 1;
			}

			// Code 1 maps to position 0.
			StartPosition(_selectBossCode - 1);			
		}
	}

	private void StartPosition(int _position) {

		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel) {
		
			if(_uiPanel == null) {
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			}
			
			float panelSize;
			Vector2 panelViewSize = _uiPanel.GetViewSize();
			Vector2 clipSoftness = _uiPanel.clipSoftness;
			
			// Usable height is the view height less the clip softness at both edges.
			panelSize = panelViewSize.y - (clipSoftness.y * 2);
			
			float bossServerHeight = _worldBossCount * _uiWrapContent.itemSize;
			float maxPos = bossServerHeight - panelSize;
			
			// Backs off by (int)2.5 = 2 rows, e.g. code 4 gives position 3 and a scroll of one
			// itemSize, then clamps to maxPos.
			float position = Mathf.Max(0, _position - (int)(_maxGridItem * 0.5f)) * _uiWrapContent.itemSize;
			position = Mathf.Min(maxPos, position);

			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", position);

			if(position == maxPos) {
				// At the bottom limit the rows start four rows' height minus the usable height
				// higher.
				position -= (_maxScreenCount * _uiWrapContent.itemSize) - panelSize;
			}
			
			position = Mathf.Abs(position);

			StartCoroutine("RepositionChildItem", position);
		}
	}

	private IEnumerator RepositionChildItem(float _pos) {
		
		yield return null;

		for(int i = 0, count = _itemList.Count; i < count; i++) {
			Transform t = _itemList[i].transform;
			t.localPosition = new Vector3(0, -(_pos + (i * _uiWrapContent.itemSize)), 0);
		}

		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
		
		if(gameObject.activeInHierarchy == false) {
			return;
		}
		
		int index = Mathf.Abs(_realIndex);
		
		// Absolute real indexes 0 to count - 1 map straight onto the boss list.
		if(index < _worldBossCount) {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", _itemBossList._itemList[index]);
			// Every row gets the selected code and sets its own focus from it.
			_objectGrid.SendMessage("SetFocus", _selectBossCode);
		}
		else {
			_objectGrid.SetActive(false);
		}
	}

	private void OnClickBoss(WorldBossBasic _worldBossBasic) {
		
		// Clicking the boss already selected does nothing.
		if(_selectBossCode != _worldBossBasic._bossCode) {
			
			// The selection changes only while the owner window is set and active, but rows
			// refresh either way.
			if(_objectOwnerWindow != null && _objectOwnerWindow.activeInHierarchy) {
				_selectBossCode = _worldBossBasic._bossCode;
				_objectOwnerWindow.SendMessage("SelectBoss", _worldBossBasic);
			}
			
			_uiWrapContent.UpdateAllItem();
		}
	}
}
