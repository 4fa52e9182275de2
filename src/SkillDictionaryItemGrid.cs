/*
 * Recycling list of dictionary entries for one tab. Awake creates six pooled rows.
 * InitializeItemList filters the cached entries by the tab's link code and resets the scroll
 * range, and UIWrapContent then fills the visible rows through OnInitializeItem. A row's button
 * comes back as OpenUseCharList, which is forwarded to the owner window.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDictionaryItemGrid : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;

    private UIWrapContent 							_uiWrapContent;
	private int										_currentSelect;
	// 실제 데이터값
	private List<SkillDictionaryBasic>					_createList;
	// 옾션값
	private int										_maxGridItem						= 6;

	// Use this for initialization
	void Awake () 
	{
		// wrap content
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform tr = transform;

		// Only six rows exist, whatever the entry count. UIWrapContent reuses them as the list
		// scrolls, so each row is fully refilled in OnInitializeItem.
		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject go = GameObject.Instantiate((Resources.Load("Prefabs/SkillDictionary/SkillDictionaryListGridItem", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity) as GameObject;
            // The index suffix gives each pooled row a distinct name.
            go.name += "_" + i;
			Transform t = go.transform;
			t.parent = tr;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
		}
	}

	private void InitializeItemList(int _groupType) 
	{
		_currentSelect = _groupType;
		// FindAll builds a new list of every entry whose _tabNameCodeLink equals the tab code,
		// keeping the name order set by SkillDictionaryBasicList.Sort.
		List<SkillDictionaryBasic> itemList = SkillDictionaryBasicData.GetSkillDictionaryBasicList().FindAll(
			delegate (SkillDictionaryBasic r) {
				return r._tabNameCodeLink == _currentSelect;
			}
		);

		if(itemList == null) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData("SkillDictionaryBaisc _tabIndex  is none", gameObject, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE,  string.Empty, string.Empty, "GUI1*textbar_char1"));
			GameUtil.LogWarning("SkillDictionaryBaisc _tabIndex is none");
			return;
		}

		_createList = itemList;

		// Real indices 0 to -(Count-1) map to list indices through Mathf.Abs, the same as in the
		// tab grid.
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

		// Refreshes every row at once, so the rows show the new tab's entries without waiting for
		// a scroll.
		UpdateGridItem();
    }

	// 그리드 초기화 하는 함수
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (!gameObject.activeInHierarchy) { return; }

		int index = Mathf.Abs(_realIndex);
		int count = _createList.Count;

		if(index < count) {
			_objectGrid.SetActive(true);
			// The trigger is set before the entry, so a click on the refilled row reaches this
			// grid.
			_objectGrid.SendMessage("SetTrigger", gameObject);
			_objectGrid.SendMessage("SetSkillDictionaryListGridItem", _createList[index]);
		} else {
			_objectGrid.SetActive(false);
		}
	}

	private void OpenUseCharList(SkillDictionaryBasic _basic) 
	{
		_ownerWindow.SendMessage("OpenUseCharWindow", _basic);
	}

	private void UpdateGridItem() 
	{
		_uiWrapContent.UpdateAllItem();
	}
}
