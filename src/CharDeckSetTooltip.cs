/*
 * Shows a tooltip sprite labelled with a deck set's name, and hides it on close and when the
 * component is destroyed.
 */
using UnityEngine;

public class CharDeckSetTooltip : MonoBehaviour
{
	public UISprite _spriteTooltip;
	public UILabel _labelName;
	public UILabel[] _labelValueName;
	public UILabel[] _labelValueNumber;
	public Vector2 _normalSize;
	public float _lineHeight;

	void OnDestroy()
	{
		CloseSkillTooltip();
	}

	void CloseSkillTooltip()
	{
		_spriteTooltip.gameObject.SetActive( false );
	}

	void ShowDeckSetTooltip( CharDeckSetBasic _setBasic )
	{
		_spriteTooltip.gameObject.SetActive( true );
		_labelName.text = _setBasic._name;
	}
}
