/*
 * A single dictionary entry row. It shows the buff icon, name and user count for the entry it
 * receives. Its button asks the grid that registered through SetTrigger to open the list of
 * characters using that buff.
 */
using UnityEngine;

public class SkillDictionaryListGridItem : MonoBehaviour 
{
	public GameObject _objectBuffIcon;
	public UILabel _labelBuffName;
	public UILabel _labelBuffUseCharButtonTitle;
	public UILabel _labelBuffUseCharCount;
	
	private GameObject							_objectTriggerWindow;
	private SkillDictionaryBasic					_skillDictionaryBaisc;
	
	// 그리드 객체 초기화
	private void SetTrigger(GameObject _objectTrigger) 
	{
		_objectTriggerWindow = _objectTrigger;
	}

	// Basic 정보 설정하기
	private void SetSkillDictionaryListGridItem(SkillDictionaryBasic _basic) 
	{
		if(_basic == null) {
			return;
		}

		BuffBasic buffBasic = _basic.GetBuffBasic();

		// An entry with no buff is logged and returned from before it is stored, so the row keeps
		// what it showed before.
		if(buffBasic == null) {
			Debug.LogError("Null Buff _code : " + _basic._buffCode);
			return;
		}

		_skillDictionaryBaisc = _basic;

		// The icon is updated only while its object is active in the hierarchy.
		if(_objectBuffIcon != null && _objectBuffIcon.activeInHierarchy) {
			_objectBuffIcon.SendMessage("ChangeSpriteByPath", buffBasic._buffBigIcon);
		}
		_labelBuffName.text = _basic._buffName;
		_labelBuffUseCharButtonTitle.text = LocalTextData.GetLocalText(6736);
		_labelBuffUseCharCount.text = _skillDictionaryBaisc._charCodeList.Count.ToString();
	}

	// 버튼 클릭
	public void OnClickUseCharButton() 
	{
		// Nothing is sent until both the grid and an entry have been set.
		if(_objectTriggerWindow == null || _skillDictionaryBaisc == null) {
			return;
		}

		if(_objectTriggerWindow.activeInHierarchy) {
			_objectTriggerWindow.SendMessage("OpenUseCharList", _skillDictionaryBaisc);
		}
	}
}
