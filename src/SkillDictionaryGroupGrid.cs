/*
 * Scrolling list of dictionary tabs built on NGUI's UIWrapContent, which recycles child rows and
 * asks OnInitializeItem to fill each one. Awake creates one row per tab. InitializeGroupList
 * stores the selected tab code and resets the scroll range and position. A row click comes back as
 * SelectGroupItem, which repaints every row and passes the code on to the owner window.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDictionaryGroupGrid : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;

    private UIWrapContent 							_uiWrapContent;
	private int										_currentSelect;
	// 옾션값
	private int										_maxGridItem						= 11;
	// 실제 데이터값
	private List<SkillDictionaryTabName>				_createList;

	// Use this for initialization
	void Awake () 
	{
		// wrap content
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

		if(_createList == null) {
			_createList = SkillDictionaryBasicData.GetSkillDictionaryTabNameList();
		}

		if(_createList.Count == 0) {
			_currentSelect = 0;
		}

		// The row count follows the tab count, replacing the default of 11, so each tab gets its
		// own row.
		_maxGridItem = _createList.Count;
		Transform tr = transform;

		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject go = GameObject.Instantiate((Resources.Load("Prefabs/SkillDictionary/SkillDictionaryGroupGridItem", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity) as GameObject;
			Transform t = go.transform;
			t.parent = tr;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
			// Each row keeps this grid as the target of its click message.
			go.SendMessage("SetEventTrigger", gameObject);
		}
	}

	// 리스트 초기화
	private void InitializeGroupList(int _groupType) 
	{
		_currentSelect = _groupType;

		if(_createList == null) {
			_createList = SkillDictionaryBasicData.GetSkillDictionaryTabNameList();
		}

		// Real indices run from 0 down to -(Count-1); for example, 4 tabs give minIndex -3, and
		// Mathf.Abs in OnInitializeItem maps -3 back to tab 3.
		_uiWrapContent.minIndex = -(_createList.Count - 1);
		_uiWrapContent.maxIndex = 0;
		StartPosition(0);

	}

    // 포지션 조정
    private void StartPosition(int _position)
    {
		gameObject.SendMessage("ResetChildPositions");

		if (_objectPanel)
        {
			_objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

	// 그리드 초기화 하는 함수
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (!gameObject.activeInHierarchy) { return; }

		int index = Mathf.Abs(_realIndex);
		int count = _createList.Count;

		if(index < count) {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetGroupBasic", index);
			// Sent after SetGroupBasic so the row compares the selected code with the code it just
			// stored.
			_objectGrid.SendMessage("OnSelectGroupIndex", _currentSelect);
		} else {
			_objectGrid.SetActive(false);
		}
	}

	private void SelectGroupItem(int _selectGroupCode) 
	{
		_currentSelect = _selectGroupCode;

		// Refreshing all rows makes each re-run OnSelectGroupIndex, which moves the highlight to
		// the new tab.
		_uiWrapContent.UpdateAllItem();

		if(_ownerWindow != null && _ownerWindow.activeInHierarchy) {
			_ownerWindow.SendMessage("SelectGroupType", _currentSelect);
		}
	}
}
