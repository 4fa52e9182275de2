/*
 * A single tab row. It stores a tab code and title looked up by list index, paints itself as
 * selected when the grid's current code equals its own, and sends clicks back to the grid that
 * registered through SetEventTrigger.
 */
using UnityEngine;

public class SkillDictionaryGroupGriditem : MonoBehaviour 
{
	public UILabel _labelGroupTitle;
	public UISprite _spriteBack;
	public Color _normalTop;
	public Color _normalBot;
	public Color _selectTop;
	public Color _selectBot;

	private GameObject						_objectEventTrigger;
	/// <summary>
	/// Holds the tab code from GetSkillDictionaryBasicTabNameCode, not the index; -1 means no tab
	/// is assigned.
	/// </summary>
	private int								_tabNameCodeListindex;

	private string							_buttonNormal			= "bg_textbar";
	private string							_buttonSelect			= "bg_textbar3";

	// 이벤트 등록객체 초기화
	private void SetEventTrigger(GameObject _object) 
	{
		_objectEventTrigger = _object;
	}

	// 초기화
	private void Init() 
	{
		// Init restores the normal sprite only; the gradient colours are set in
		// OnSelectGroupIndex.
		_tabNameCodeListindex = -1;
		_spriteBack.spriteName = _buttonNormal;
		_labelGroupTitle.text = string.Empty;
	}

	// 그룹정보 초기화
	private void SetGroupBasic(int _index) 
	{
		Init();
		_tabNameCodeListindex = SkillDictionaryBasicData.GetSkillDictionaryBasicTabNameCode(_index);
		_labelGroupTitle.text = SkillDictionaryBasicData.GetSkillDictionaryBasicTabName(_index);
	}

	// 그리드 클릭할때 비교
	private void OnSelectGroupIndex(int _selectIndex) 
	{
		if(_tabNameCodeListindex == -1) {
			GameUtil.Log("OnSelectGroupIndex _tabNameCodeListindex is -1 _selectIndex is " + _selectIndex);
			return;
		}

		// Codes are compared, so the highlight follows the tab code rather than the row's
		// position.
		if(_tabNameCodeListindex != _selectIndex) {
			_labelGroupTitle.gradientTop = _normalTop;
			_labelGroupTitle.gradientBottom = _normalBot;
			_spriteBack.spriteName = _buttonNormal;
		} else {
			_labelGroupTitle.gradientTop = _selectTop;
			_labelGroupTitle.gradientBottom = _selectBot;
			_spriteBack.spriteName = _buttonSelect;
		}
	}

	// 클릭할때 
	public void OnClickGroup() 
	{
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			// Sends the stored tab code, which SelectGroupItem takes as the new selection.
			_objectEventTrigger.SendMessage("SelectGroupItem", _tabNameCodeListindex);
		}
	}
}
