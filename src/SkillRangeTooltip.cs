/*
 * Shows a skill-range tooltip. Awake caches the transform and creates one hidden range icon.
 * SetRangeTooltip moves the window to a preset position, shows the icon and writes a two-line
 * summary of cooldown, target search and affected count. The summary is built in a reused
 * StringBuilder, and the background height is then fitted to the label. Enabling and disabling
 * register the window with BackButtonManager.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Holds the skill and the position preset that SetRangeTooltip uses as an index into
/// _showPosition.
/// </summary>
public class SkillRangeTooltipData
{
	private SkillBasic _basic;
	private SkillTooltipShowPositionType _positionType;
	
	public SkillRangeTooltipData( SkillBasic _b , SkillTooltipShowPositionType _posType  )
	{
		_basic = _b;
		_positionType = _posType;
	}
	
	public SkillBasic GetSkillBasic()
	{
		return _basic;
	}
	
	public SkillTooltipShowPositionType GetPositionType()
	{
		return _positionType;
	}
}

public class SkillRangeTooltip : MonoBehaviour {
	private GameObject		_objectRangeIcon;
	public UISprite			_spriteBackground;
	public UILabel			_labelRangeInfo;
	public Vector3			_iconScale = new Vector3( 0.8f , 0.8f , 1f );
	public Vector3			_iconPos = new Vector3( -195f , 0f , 0f );
	
	public int				_addHeigt;
	public int				_defalutHeight;
	public Vector3[]		_showPosition;
	
	public Color			_attackTypeColor;
	public Color			_buffTypeColor;
	
	private Transform		_transform;
	
	StringBuilder _sb = new StringBuilder();
	
	private void Awake()
	{		
		_transform = this.transform;
		
		_objectRangeIcon = (GameObject)Object.Instantiate( Resources.Load("Prefabs/Icon/CharSkillRangeIcon") as GameObject , Vector3.zero , Quaternion.identity );
		Transform _iconTransform = _objectRangeIcon.transform;
		_iconTransform.parent = this.transform;
		_iconTransform.localScale = _iconScale;
		_iconTransform.localPosition = _iconPos;
		_objectRangeIcon.SendMessage("OnColliderEnabled" , false );
		
		_objectRangeIcon.SetActive(false);
	}
	
	private void SetRangeTooltip(SkillRangeTooltipData _basic)
	{
		//Base Info
		SkillBasic _skillBasic = _basic.GetSkillBasic();
		if(_skillBasic == null){return;}
		
		// The position type is cast to an array index, so _showPosition needs an entry for every
		// value that can arrive here.
		_transform.localPosition = _showPosition[(int)_basic.GetPositionType()];
		
		_objectRangeIcon.SetActive( true );
		_objectRangeIcon.SendMessage( "SetSkillBasic" , _skillBasic );

		
		//RangeInfo
		int skillCount = 0;
		int targetType = 0;
		int targetText = 0;
		// Attack, missile and debuff skills pick one pair of text ids. Buff skills and any
		// unlisted type pick the other pair.
		switch((SkillType)_skillBasic._type)
		{
			case SkillType.ST_ATTACK:
			case SkillType.ST_MISSILE:
			case SkillType.ST_DEBUFF:
				targetType = 2218;
				targetText = 2220;
				break;
			case SkillType.ST_BUFF:
			default:
				targetType = 2219;
				targetText = 2221;
				break;
		}
		
		// Affected count from the action value v: normal, piercing and reverse piercing give v +
		// 1. Spread, triangle and horizontal spread give 2v + 1. Range1 and range X give 4v + 1.
		// Range2 gives a (2v + 1) square, so v = 1 gives 9. Any other action type leaves the count
		// at 0.
		switch((SkillActionType)_skillBasic._actionType)
		{
			case SkillActionType.SAT_NORMAL:
				skillCount = _skillBasic._actionTypeValue + 1; break;			
			case SkillActionType.SAT_PIERCING:
				skillCount = _skillBasic._actionTypeValue + 1; break;			
			case SkillActionType.SAT_SPREAD:
				skillCount = _skillBasic._actionTypeValue * 2 + 1; break;			
			case SkillActionType.SAT_RANGE1:
				skillCount = _skillBasic._actionTypeValue * 4 + 1; break;							
			case SkillActionType.SAT_RANGE2:
				skillCount = (_skillBasic._actionTypeValue * 2 + 1) * (_skillBasic._actionTypeValue * 2 + 1); break;							
			case SkillActionType.SAT_RANGE_X:
				skillCount = _skillBasic._actionTypeValue * 4 + 1; break;			
			case SkillActionType.SAT_REVERSE_PIERCING:
				skillCount = _skillBasic._actionTypeValue + 1; break;
			case SkillActionType.SAT_RANGE_TRIANGLE:
				skillCount = _skillBasic._actionTypeValue * 2 + 1; break;
			
			case SkillActionType.SAT_SPREAD_HORIZONTAL:
				skillCount = _skillBasic._actionTypeValue * 2 + 1; break;
		}
		
		// Setting Length to 0 reuses the buffer. Line one is the cooldown count plus one (a count
		// of 2 shows 3), then the search-type text and the target-type text. Line two is the
		// affected count and its text.
		_sb.Length = 0;
		_sb.Append(_skillBasic._coolTimeCount+1).Append(LocalTextData.GetLocalText(2217)).Append(" ").Append(SkillTargetSearchTypeTooltipLocalText(_skillBasic._searchType)).Append(" ").Append(LocalTextData.GetLocalText(targetType)).Append("\n")
			.Append(skillCount).Append(LocalTextData.GetLocalText(targetText));
		
		_labelRangeInfo.text = _sb.ToString();
		_labelRangeInfo.UpdateNGUIText();
		
		// The label is refreshed first, then the background takes the larger of the default height
		// and the padding plus label height.
		_spriteBackground.height = Mathf.Max( _defalutHeight , ( _addHeigt + _labelRangeInfo.height ) );
	}
	
	private string SkillTargetSearchTypeTooltipLocalText(int _type)
	{
		// Search types without a case return an empty string, which leaves a blank between the
		// surrounding spaces.
		string _localText = string.Empty;
		
		switch((SkillTargetSearchType)_type)
		{
			case SkillTargetSearchType.STST_FIRST: _localText = LocalTextData.GetLocalText(2241); break;				
			case SkillTargetSearchType.STST_LAST: _localText = LocalTextData.GetLocalText(2243); break;
				
			case SkillTargetSearchType.STST_RANDOM: _localText = LocalTextData.GetLocalText(2245); break;
				
			case SkillTargetSearchType.STST_SECOND: _localText = LocalTextData.GetLocalText(2242); break;			
			case SkillTargetSearchType.STST_SUPPORT_NEXT_SEQUENCE: _localText = LocalTextData.GetLocalText(2244); break;	
			case SkillTargetSearchType.STST_STARTBUFF: _localText = LocalTextData.GetLocalText(373); break;	
		}
		
		return _localText;
	}
	
	private void OnEnable()
	{
		BackButtonManager.OpenWindow( this.gameObject );
	}
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow( this.gameObject );
	}
	
	public void OnClose()
	{
		this.gameObject.SetActive(false);
	}
}
