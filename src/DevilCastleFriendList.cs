/*
 * Recycled scroll list of friends for a Devil Castle stage. Awake creates six grid items under
 * this object and hooks UIWrapContent's item callback. Initialize stores the list and resets the
 * wrap range. OnInitializeItem then fills each recycled row by its index.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevilCastleFriendList : MonoBehaviour {
	public GameObject _objectPanel;	// UIPanel + CUIInvenDragScrollView	
	public GameObject _objectParent;	
	private UIWrapContent _uiWrapContent;
	private int _maxGridItem = 6;
	private List<GamePlayerInfoCardBasic> _friendIndexList = new System.Collections.Generic.List<GamePlayerInfoCardBasic>();
	private void Awake() {
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform _parent = transform;
		for(int i = 0; i < _maxGridItem; ++i) {			
			GameObject _grid = Instantiate(Resources.Load("Prefabs/DevilCastle/DevilCastleFriendGridItem", typeof(GameObject))as GameObject, Vector3.zero,Quaternion.identity) as GameObject;
			Transform _gridTransform = _grid.transform;
			_gridTransform.parent = _parent;
			_gridTransform.localScale = Vector3.one;
			_gridTransform.localPosition = Vector3.zero;
		}	
	}
	private void Initialize(List<GamePlayerInfoCardBasic> _friendList) {
		_friendIndexList = _friendList;
		if(_uiWrapContent != null) {
			// Indices run from minIndex up to 0, covering at least six rows: 10 friends give
			// -10..0, and 2 friends give -6..0.
			_uiWrapContent.minIndex = -Mathf.Max(_friendIndexList.Count, _maxGridItem);
			_uiWrapContent.maxIndex = 0;
			gameObject.SendMessage("ResetChildPositions");	// updatePosition 업데이트방식		
			if(_objectPanel != null) {
				_objectPanel.SendMessage("Init");	// 캐릭터 인벤에는 시작시 꼬임 발생해서 휠소리 발생하여 고침
			}
		}
	}
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {	
		if(!gameObject.activeInHierarchy) return;	
		// Real indices here are zero or negative, so their absolute value is the list position;
		// positions past the end hide the row.
		int tmpRealIndex = Mathf.Abs(_realIndex);
		int tmpCount = _friendIndexList.Count;
		if(tmpRealIndex < tmpCount) {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", _friendIndexList[tmpRealIndex]);
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
		}else {
			_objectGrid.SetActive(false);
		}
	}	
	/// <summary>
	/// Called by a grid item; forwards the request as ShowPlayerInfoCard to this same object.
	/// </summary>
	private void ShowUserInfo(uint _ownerIndex) {
		gameObject.SendMessage("ShowPlayerInfoCard", _ownerIndex);
	}
}
