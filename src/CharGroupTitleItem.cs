/*
 * Shows one group title in the group list, highlights it when its group is the selected one, and
 * reports clicks to the object given by SetEventTrigger.
 */
using UnityEngine;

public class CharGroupTitleitem : MonoBehaviour
{
	private CharGroupBasic _charGroupData;
	public UILabel _labelGroupTitle;
	public UISprite _spriteBack;

	public Color _normalTop;
	public Color _normalBot;

	public Color _selectTop;
	public Color _selectBot;

	private string _buttonNormal = "bg_textbar";
	private string _buttonSelect = "bg_textbar3";

	private GameObject _objectEventTrigger;

	private void SetEventTrigger( GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	private void Init()
	{
		_charGroupData = null;
		_spriteBack.spriteName = _buttonNormal;
		_labelGroupTitle.text = string.Empty;
	}

	/// <summary>
	/// Init runs first and clears the previous group, so no old title or highlight carries over.
	/// </summary>
	private void SetGroupBasic( CharGroupBasic _baisc )
	{
		Init();
		
		_charGroupData = _baisc;

		_labelGroupTitle.text = string.Format( "{0}" , _charGroupData._groupTypeName );
	}

	private void OnSelectGroupIndex( int _selectGroupType )
	{
		if( _charGroupData == null )
		{
			GameUtil.Log( "OnSelectGroupIndex _charGroupData == null" + _selectGroupType );
			return;
		}

		// Selection is matched by _groupIndex. The matching group gets the select gradient and the
		// bg_textbar3 sprite; every other group gets the normal ones.
		if( _charGroupData._groupIndex != _selectGroupType )
		{
			_labelGroupTitle.gradientTop = _normalTop;
			_labelGroupTitle.gradientBottom = _normalBot;
			
			_spriteBack.spriteName = _buttonNormal;
		}
		else
		{
			_labelGroupTitle.gradientTop = _selectTop;
			_labelGroupTitle.gradientBottom = _selectBot;
			
			_spriteBack.spriteName = _buttonSelect;
		}
	}

	/// <summary>
	/// SetEventTrigger and SetGroupBasic must have run first. The click sends this group's
	/// _groupIndex, which CharGroupList takes as the new selection.
	/// </summary>
	public void OnClickGroup()
	{
		_objectEventTrigger.SendMessage( "SelectGroupItem" , _charGroupData._groupIndex );
	}


}
