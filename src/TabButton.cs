using UnityEngine;

/// <summary>
/// A tab of a tab bar. Pressing it selects it: its parent gets OnSelect with _uniqueIndex and
/// unselects the others (UnSelectTab), and the tab takes its selected look. It shows its title (SetTitle); a blocked
/// tab shows its words (SetBlockButtonLocalText).
/// </summary>
public class TabButton : MonoBehaviour
{
	public UISprite _backButton;
	public UILabel _labelTitle;

	public int _normalDepth = -5;
	public string _normalName;
	public Vector2 _normalSize;
	public Color _normalColor1 = Color.white;
	public Color _normalColor2 = Color.white;

	public int _selectDepth = -4;
	public string _selectName;
	public Vector2 _selectSize;
	public Color _selectColor1 = Color.white;
	public Color _selectColor2 = Color.white;

	public bool _selectTab;
	public int _uniqueIndex;

	public GameObject _objectParent;
	public UILabel _labelBlock;

	private void SetObjectParent(GameObject _parent)
	{
		_objectParent = _parent;
	}

	/// <summary>The tab's title words (the special modes window's tabs: their title text).</summary>
	private void SetTitle(string _title)
	{
		_labelTitle.text = _title;
	}

	/// <summary>
	/// The text code of a blocked tab's words (the special modes window's event tab whose event is not live: 2447); 0, an
	/// open tab, shows none.
	/// </summary>
	private void SetBlockButtonLocalText(int _textCode)
	{
		_labelBlock.text = _textCode == 0 ? string.Empty : LocalTextData.GetLocalText(_textCode);
	}

	private void OnPress(bool _pressed)
	{
		if (_pressed && _selectTab == false)
			SelectTab();
	}

	private void SelectTab()
	{
		_selectTab = true;

		// The other tabs of its bar are unselected, where the parent only takes the index (the party raid's hunt info).
		foreach (TabButton _tab in transform.parent.GetComponentsInChildren<TabButton>())
		{
			if (_tab != this && _tab._objectParent == _objectParent && _tab._selectTab)
				_tab.UnSelectTab();
		}

		if (_objectParent)
			_objectParent.SendMessage("OnSelect", _uniqueIndex);

		SetLook(_selectDepth, _selectName, _selectSize, _selectColor1, _selectColor2);
	}

	/// <summary>The tab goes with its window: its next press selects it again.</summary>
	private void OnDisable()
	{
		_selectTab = false;
	}

	private void UnSelectTab()
	{
		_selectTab = false;

		SetLook(_normalDepth, _normalName, _normalSize, _normalColor1, _normalColor2);
	}

	private void SetLook(int _depth, string _spriteName, Vector2 _size, Color _colorTop, Color _colorBottom)
	{
		if (_backButton != null)
		{
			_backButton.depth = _depth;
			_backButton.spriteName = _spriteName;
			_backButton.width = (int)_size.x;
			_backButton.height = (int)_size.y;
		}

		if (_labelTitle != null)
		{
			_labelTitle.gradientTop = _colorTop;
			_labelTitle.gradientBottom = _colorBottom;
		}
	}
}
