/*
 * Shows a soul item's slot type text and, when the item has info text, that text too, moving
 * itself to _infoPos; without info text it hides that label and returns to _normalPos.
 */
using UnityEngine;

public class SoulItemTypeInfo : MonoBehaviour 
{
	public UILabel _labelItemType;
	public UILabel _labelTypeInfoText;

	public Vector3 _normalPos;
	public Vector3 _infoPos;

	private void SetSoulItemBasic(SoulItemBasic _basic)
	{
		_labelItemType.gameObject.SetActive(true);
		_labelItemType.text = SoulItemInfoData.GetSoulItemTypeTextByType(_basic._slot); 

		if(!string.IsNullOrEmpty(_basic._infoText))
		{
			_labelTypeInfoText.gameObject.SetActive(true);
			_labelTypeInfoText.text = _basic._infoText; 		
			transform.localPosition = _infoPos;
		}
		else
		{
			_labelTypeInfoText.gameObject.SetActive(false);
			transform.localPosition = _normalPos;
		}
	}
}
