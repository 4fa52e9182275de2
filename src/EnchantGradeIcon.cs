/*
 * Shows a grade icon whose sprite path is taken from _spritePathGrade by a 1-based grade.
 */
using UnityEngine;

public class EnchantGradeIcon : MonoBehaviour 
{
	public GameObject _objectIcon;
	
	public string[] _spritePathGrade;
	
	void SetIconGrade(int _grade)
	{
		// Grade 1 maps to element 0. The icon is hidden first, so an out-of-range grade or an
		// empty path leaves it hidden.
		_grade--;
		
		_objectIcon.SetActive(false);
		
		if(_spritePathGrade.Length <= _grade)
		{
			GameUtil.Log("SetIconGrade Length over _grade : " + _grade);
			return;
		}
		
		if(string.IsNullOrEmpty(_spritePathGrade[_grade]))
		{
			GameUtil.Log("SetIconGrade _spritePathGrade[] Setting plz [AtlasName*SpriteName]" + _grade);
			return;
		}
		
		_objectIcon.SetActive(true);
		_objectIcon.SendMessage("ChangeSpriteByPath", _spritePathGrade[_grade]);
	}
}
