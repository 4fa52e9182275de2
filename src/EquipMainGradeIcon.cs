/*
 * Shows a main grade icon with its localized name and colour, taken from three inspector arrays at
 * the same index.
 */
using UnityEngine;

public class EquipMainGradeIcon : MonoBehaviour
{
	public GameObject _objectIcon;
	public UILabel _labelGradeText;

	// 인스펙터에서 등급 거리 만큼 셋팅해야하는 값들
	public string[] _spritePathGrade;
	public int[] _localCodeGrade;
	public Color[] _colorGrade;

	private void SetIconGrade(int _grade)
	{
		// Grades are 1-based, so grade 1 reads index 0, and grade must lie between 1 and the
		// arrays' length.
		if (string.IsNullOrEmpty(_spritePathGrade[_grade - 1]))
		{
			GameUtil.Log("SetIconGrade _spritePathGrade[] Setting plz [AtlasName*SpriteName]");
			return;
		}

		_objectIcon.SetActive(true);
		_objectIcon.SendMessage("ChangeSpriteByPath", _spritePathGrade[_grade - 1]);

		_labelGradeText.text = LocalTextData.GetLocalText( _localCodeGrade[_grade - 1]);
		_labelGradeText.color = _colorGrade[_grade - 1];
	}
}
