/*
 * Runs an NGUI UIWrapContent that recycles a pool of 11 row objects over grades 0 to _maxGrade,
 * highest grade at the top. Awake hooks OnInitializeItem and builds the pool. Initialize works out
 * the player's grade from total points and calls StartPosition, which scrolls the panel near that
 * grade. One frame later RepositionChildItem stacks the rows and refreshes them. OnInitializeItem
 * maps each row's real index, from 0 down to -_maxGrade, to the grade _maxGrade minus its absolute
 * value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBossTotalRewardList : MonoBehaviour {
	
	public GameObject _objectPanel;
	
	private int _myGrade;
	private int _maxGrade;

	private UIPanel _uiPanel;
	private UIWrapContent _uiWrapContent;

	private int _maxGridItem = 11;
	
	private List<GameObject> _itemList = new List<GameObject>();
	
	private void Awake() {
		
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		WorldBossRewardBasicList data = WorldBossData.GetWorldBossRewardBasicList();
		if(data == null) {
			// With no data the pool is never built and _maxGrade stays 0.
			return;
		}
		_maxGrade = data._gradeLimit;

		Transform thisTransform = transform;
		
		for(int i = 0; i < _maxGridItem; i++) {
			
			GameObject child = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossTotalRewardGridItem", typeof(GameObject)) as GameObject, 
			                               Vector3.zero, Quaternion.identity) as GameObject;
			
			Transform t = child.transform;
			t.parent = thisTransform;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
			// Rows start hidden; OnInitializeItem activates only those with a valid grade.
			child.SetActive(false);
			
			_itemList.Add(child);
		}
	}
	
	private void Initialize() {
		
		WorldBossRewardBasicList data = WorldBossData.GetWorldBossRewardBasicList();
		if(data == null) {
			return;
		}

		if(_uiWrapContent != null) {

			// The range -_maxGrade to 0 gives _maxGrade + 1 rows, real index 0 at the top.
			_uiWrapContent.minIndex = -_maxGrade;
			_uiWrapContent.maxIndex = 0;

			// Float division then truncation: 2500 points with a const of 1000 gives 2.5, so grade
			// 2; it is then capped at _maxGrade.
			_myGrade = (int)((float)WorldBossManager.UserInfo.TotalPoint / (float)data._gradeConst);

			if(_myGrade >= _maxGrade) {
				_myGrade = _maxGrade;
			}
			// Counted from the top, e.g. a limit of 10 and grade 2 give position 9.
			StartPosition((data._gradeLimit + 1) - _myGrade);
			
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
			
			panelSize = panelViewSize.y;
			
			// Content height is one itemSize per grade less 10; maxPos is the farthest scroll that
			// keeps the view filled.
			float bossServerHeight = (float)(_maxGrade + 1) * _uiWrapContent.itemSize - 10f;
			float maxPos = bossServerHeight - panelSize;

			// Backs off by half the pool, (int)5.5 = 5 rows, e.g. position 9 with itemSize 100
			// gives 400, then clamps to maxPos.
			float position = Mathf.Max(0, _position - (int)(_maxGridItem * 0.5f)) * _uiWrapContent.itemSize;
			position = Mathf.Min(maxPos, position);

			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", position);

			// At the bottom limit the rows start one pool height minus the view height higher, so
			// the 11 rows cover the end of the list.
			if(position == maxPos) {
				position -= (_maxGridItem * _uiWrapContent.itemSize) - panelSize;
			}

			position = Mathf.Abs(position);

			StartCoroutine("RepositionChildItem", position);
		}
	}

	private IEnumerator RepositionChildItem(float _pos) {
		
		// Layout waits one frame, then stacks rows downward from -_pos one itemSize apart and lets
		// UpdateAllItem reassign their data.
		yield return null;
	
		for(int i = 0, count = _itemList.Count; i < count; i++) {
			Transform t = _itemList[i].transform;
			t.localPosition = new Vector3(0, -(_pos + (i * _uiWrapContent.itemSize)), 0);
		}

		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
		
		// Callbacks while hidden are ignored, leaving rows as they are.
		if(gameObject.activeInHierarchy == false) {
			return;
		}
		
		int index = Mathf.Abs(_realIndex);
		
		// Indexes past _maxGrade have no grade and are hidden.
		if(index <= _maxGrade) {

			int grade = _maxGrade - index;

			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", grade);
			_objectGrid.SendMessage("SetFocus", (grade == _myGrade));
		}
		else {
			_objectGrid.SetActive(false);
		}
	}
}
