/*
 * Fills the number, name and cost labels from a CharBasic, each prefixed with localized text, then
 * sends Sort to this object to re-lay it out.
 */
using UnityEngine;

public class CharAbilltyTitle : MonoBehaviour 
{
	public UILabel _labelNo;
	public UILabel _labelName;
	public UILabel _labelCost;

	CharBasic _charBasic;
	
	void SetCharBasic(CharBasic _basic)
	{
		_charBasic = _basic;
		_labelName.text = _charBasic._name;
		_labelCost.text = LocalTextData.GetLocalText(10186) + _charBasic._cost.ToString();
		_labelNo.text = LocalTextData.GetLocalText(10126) + _charBasic._number.ToString();
        gameObject.SendMessage("Sort");
	}
	

}
