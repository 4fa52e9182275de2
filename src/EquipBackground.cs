/*
 * Shows a background sprite chosen by grade from a list of sprite paths set in the inspector.
 */
using UnityEngine;

public class EquipBackground : MonoBehaviour 
{
	public GameObject _objectBackground = null;
	public string[] _spritePathGrade = null;

	void SetBackgroundGrade(int _grade)
	{
		// Grades are 1-based, so grade 1 reads element 0; an empty path only logs and leaves the
		// background as it was.
		if (string.IsNullOrEmpty(_spritePathGrade[_grade - 1]))
		{
			GameUtil.Log("EquipBackground _spritePathGrade[] Setting plz [AtlasName*SpriteName]");
			return;
		}

		_objectBackground.SetActive(true);
		_objectBackground.SendMessage("ChangeSpriteByPath", _spritePathGrade[_grade - 1]);
	}
}
