/*
 * Fills a prologue battle dialogue box with an icon and a localized name and text; the step
 * manager reaches its private method through SendMessage.
 */
using UnityEngine;

public class PrologBattleTextBox : MonoBehaviour
{
	public UILabel _labelName = null;
	public UILabel _labelText = null;
	public GameObject _objectIcon = null;

	private void SetBattleText(PrologBattleData _prologBattleData)
	{
		_objectIcon.SendMessage("ChangeSpriteByPath",_prologBattleData._iconName);
		_labelName.text = LocalTextData.GetLocalText(_prologBattleData._nameCode);
		_labelText.text = LocalTextData.GetLocalText(_prologBattleData._textCode);
	}
}
