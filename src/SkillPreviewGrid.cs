/*
 * Skill level preview for one character. SkillPreivewWindow forwards the character and its current
 * skill level to SkillPreviewGrid. The grid fetches the character's skill and buff info, sizes a
 * UIWrapContent range to its level count and scrolls toward the current level. Each visible row
 * receives the character, the current level, its own row index as a level, and that level's info.
 */
using UnityEngine;

public class SkillPreviewData 
{
	public CharBasic _charbasic;
	public int _skillLevel;

	public SkillPreviewData(CharBasic _cBasic, int _sLevel) 
	{
		_charbasic = _cBasic;
		_skillLevel = _sLevel;
	}
}

public class SkillPreivewWindow : MonoBehaviour 
{
	public GameObject _objectGrid;

	private void SetCharSkillPreviewWindow(SkillPreviewData _data) 
	{
		_objectGrid.SendMessage("SetSkillPreview", _data);
	}
}

public class SkillPreviewGrid : MonoBehaviour 
{
	public GameObject _objectPanel;

    private SkillPreviewData						_previewData;
    private CharSkillBuffInfoBasic				_itemList;
    private UIWrapContent						_uiWrapContent;
    private UIPanel _uiPanel;
	private int _maxGridItem						= 6;

	// Use this for initialization
	void Awake () 
	{
		// wrap content
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform tr = gameObject.transform;

		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject go = GameObject.Instantiate((Resources.Load("Prefabs/SkillPreviewWindow/SkillPreviewGridItem", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity) as GameObject;
			Transform t = go.transform;
			t.parent = tr;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
			// Rows start hidden; OnInitializeItem activates only the rows that have a level to
			// show.
			go.SetActive(false);
		}
	}

    private void SetSkillPreview(SkillPreviewData _data)
    {
		_previewData = _data;
		_itemList = SkillInfoData.GetCharSkillBuffInfoBasic(_previewData._charbasic);

		_uiWrapContent.minIndex = -(_itemList.GetMaxCount() - 1);
		_uiWrapContent.maxIndex = 0;
		// The start row is capped at the pool size of 6; for example, level 9 starts at row 6.
		StartPosition(Mathf.Min(_previewData._skillLevel, _maxGridItem));
    }

    // 포지션 조정
    private void StartPosition(int _position)
    {
		gameObject.SendMessage("ResetChildPositions");

		if (_objectPanel) {
			if(_uiPanel == null) {
				// The panel component is looked up once and then cached.
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			}

			float viewSize = _uiPanel.GetViewSize().y;
			float moveValue = _itemList.GetMaxCount() * _uiWrapContent.itemSize;
			
			_objectPanel.SendMessage("Init");
            // The offset is the smaller of start row times item size and content height minus view
            // height. For example, 10 levels of size 100 in a view 400 high cap the offset at 600.
            // Level 2 then scrolls 200, while level 8, capped to row 6, scrolls 600.
            _objectPanel.SendMessage("SetMovePanel", (float)Mathf.Min(moveValue - viewSize, _position * _uiWrapContent.itemSize));
		}
    }

    // 그리드 초기화 하는 함수
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
		if (!gameObject.activeInHierarchy) { return; }

    	int size = _itemList.GetMaxCount();
        int index = Mathf.Abs(_realIndex);

		if(index < size) {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetCharBasic", _previewData._charbasic);
			_objectGrid.SendMessage("SetCurrentLevel", _previewData._skillLevel);
			// The row index itself is the level this row shows, counting from 0.
			_objectGrid.SendMessage("SetSkillLevel", index);
			_objectGrid.SendMessage("SetSkillBasicList", _itemList.GetSkillLevelInfo(index));
		} else {
			_objectGrid.SetActive(false);
		}
    }
}
