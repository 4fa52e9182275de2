/*
 * Window listing the characters that use a buff. It sets its title, passes the character codes to
 * the list grid, and opens the character card for a clicked character.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillUseCharWindow : MonoBehaviour 
{
	public GameObject _objectCharListGrid;
	public GameObject _objectCharCardWindow;
	public UILabel _labelTitle;

	private void SetTitleNameCode(string _titleName) 
	{
		_labelTitle.text = _titleName;
	}

	private void Initialized(List<int> _charCodeList) 
	{
		_objectCharListGrid.SetActive(true);
		_objectCharListGrid.SendMessage("InitializeCharList", _charCodeList);
	}

	private void OpenCharCardWindow(CharBasic _charBasic) 
	{
		// The card data is built from the character code at its maximum growth level and shown
		// with the skill-use-buff card type.
		var newData = GameUtil.ConvertSimpleByCharCode(_charBasic._code, (byte)_charBasic._growthInfo._maxLevel, (ushort)0);
		_objectCharCardWindow.SetActive(true);
		_objectCharCardWindow.SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo((int)GUIWindowCharCardAbilltyType.GWCCAT_SKILL_USE_BUFF, new BattleCharData(newData)));
	}
}
