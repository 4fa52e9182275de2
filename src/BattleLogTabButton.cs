/*
 * Implements one battle log tab. A press reports its index to the parent tab window, disables its
 * own collider so it cannot be pressed again while selected, switches the background sprite and
 * label to the selected look, and activates its content object with the same index. UnSelectTab,
 * sent by the parent to the other tabs, restores the normal look and re-enables the collider.
 */
using UnityEngine;

public class BattleLogTabButton : MonoBehaviour 
{
	public UISprite _backButton;
	public UILabel _labelTitle;
	public GameObject _containObejct;
	
	// Sprite Setting
	public string _normalName;
	public Vector2 _normalSize;
	public Vector3 _normalPos;
	public Color _normalColor1;
	public Color _normalColor2;
	public int _normalFontSize;

	public string _selectName;
	public Vector2 _selectSize;
	public Vector3 _selectPos;
	public Color _selectColor1;
	public Color _selectColor2;
	public int _selectFontSize;

	
	public int _normalDepth = -5;
	/// <summary>
	/// One depth above the normal value, so a selected tab's background sits above its neighbours.
	/// </summary>
	public int _selectDepth = -4;
	
	public int _uniqueIndex; 
	
	/// <summary>
	/// Set by BattleLogTabWindow in its Awake. If it is never set, a selection is not reported and
	/// the other tabs stay as they are.
	/// </summary>
	private GameObject _objectParent; // BattleLogTabWindow Object.
	
	void SetObjectParent( GameObject _parent )
	{
		_objectParent = _parent;
	}
	
	void OnPress( bool _pressed )
	{
		if( _pressed == true )
		{
			SelectTab();
		}
	}
	
	void SelectTab()
	{
		if( _objectParent )
		{
			// The parent unselects the other tabs before this tab changes its own look.
			_objectParent.SendMessage("OnSelect", _uniqueIndex);
		}
		
		gameObject.GetComponent<Collider>().enabled = false;
		
		_backButton.depth = _selectDepth;
		_backButton.spriteName = _selectName;
		
		_backButton.width = (int)(_selectSize.x);
		_backButton.height = (int)(_selectSize.y);
		_backButton.transform.localPosition = _selectPos;
		
		_labelTitle.gradientTop = _selectColor1;
		_labelTitle.gradientBottom = _selectColor2;
		_labelTitle.fontSize = _selectFontSize;
		
		if(_containObejct)
		{
			_containObejct.SetActive(true);
			
			_containObejct.SendMessage("SelectWindow", _uniqueIndex);
		}
		
	}
	
	void UnSelectTab()
	{
		gameObject.GetComponent<Collider>().enabled = true;
		
		_backButton.depth = _normalDepth;
		_backButton.spriteName = _normalName;
		
		_backButton.width = (int)(_normalSize.x);
		_backButton.height = (int)(_normalSize.y);
		_backButton.transform.localPosition = _normalPos;
		
		_labelTitle.gradientTop = _normalColor1;
		_labelTitle.gradientBottom = _normalColor2;
		_labelTitle.fontSize = _normalFontSize;
	}
	

}
