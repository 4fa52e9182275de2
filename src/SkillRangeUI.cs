/*
 * Drives a skill range icon: it shows the skill's range sprite tinted by skill type, an optional
 * upgrade label and a flicker object, and opens a range tooltip when clicked. SetSkillPositionType
 * should arrive before a click, since the tooltip uses the stored type.
 */
using UnityEngine;

public class SkillRangeUI : MonoBehaviour {
	public GameObject _objectRangeDotsIcon;
	public GameObject _objectInfo;
	
	public GameObject _objectFlicker;
	
	public Color _attackTypeColor;
	public Color _buffTypeColor;

	private SkillBasic _basic = null;
	private SkillTooltipShowPositionType _type;
	private GameObject _objectTouchControllerIgnore = null;	// the tooltip that a touch on this icon does not close
	
	void OnDisable(){
		if(LoadingManager.IsNotChangeLevel()){
			return;
		}
		_objectFlicker.SetActive(false);
	}
	
	void SetTouchControllerIgnore(GameObject _object)
	{
		_objectTouchControllerIgnore = _object;
	}
	
	void SetSkillPositionType(SkillTooltipShowPositionType _t)
	{
		_type = _t;
	}
	
	/// <summary>
	/// Every call clears the upgrade label first, and a null skill leaves the sprite and colour
	/// unchanged. The sprite name is "range_" plus the action number, so 12 gives "range_12".
	/// </summary>
	void SetSkillBasic(SkillBasic _skillBasic)
    {
    	DisableInfo();
    
    	_basic = _skillBasic;
    	
    	if (_basic == null)
			return;
		
		_objectRangeDotsIcon.SendMessage("ChangeSpriteByName", "range_"+_basic._uiActionNum);
		
		// Attack, missile and debuff skills share the attack colour; buff and any other type use
		// the buff colour.
		switch((SkillType)_basic._type)
		{
		case SkillType.ST_ATTACK:
        case SkillType.ST_MISSILE:
		case SkillType.ST_DEBUFF:
			_objectRangeDotsIcon.SendMessage("SetSpriteColor", _attackTypeColor);
			break;
		case SkillType.ST_BUFF:
		default:
			_objectRangeDotsIcon.SendMessage("SetSpriteColor", _buffTypeColor);
			break;
		}
    }
    
    public void OnClickRangeIcon()
    {   
        if (_basic == null)
			return;
			
		GameUtil.Log("OnClickBuffIcon  : Code : " + _basic._code);
			
		if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetRangeTooltip(new SkillRangeTooltipData(_basic, _type));
    }
    
    void SetUpgradeInfo(string _text)
    {
    	_objectInfo.SetActive(true);
    	_objectInfo.SendMessage("SetText", _text);
    }
    
    void DisableInfo()
    {
    	_objectInfo.SetActive(false);
    }
    
    void ShowFlicker()
    {
		_objectFlicker.SetActive(true);
    }
}
