// Stands in for NGUI's UILabel (plain: keeps text and text settings; measures and draws nothing).
using UnityEngine;

/// <summary>
/// A text widget. No font is loaded, so the printed size is the widget's own size.
/// </summary>
public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight
	}

	private string _text = string.Empty;
	private int _fontSize = 16;
	private int _spacingY = 0;
	private int _maxLineCount = 0;
	private bool _supportEncoding = true;
	private Overflow _overflowMethod = Overflow.ShrinkContent;
	private Color _gradientTop = Color.white;
	private Color _gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	private Color _effectColor = Color.black;

	public string text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}

	public int fontSize { get { return _fontSize; } set { _fontSize = value; } }

	public int spacingY { get { return _spacingY; } set { _spacingY = value; } }

	public float floatSpacingY
	{
		get { return _spacingY; }
		set { _spacingY = Mathf.RoundToInt(value); }
	}

	/// <summary>
	/// Most lines shown; zero means no limit.
	/// </summary>
	public int maxLineCount { get { return _maxLineCount; } set { _maxLineCount = value; } }

	/// <summary>
	/// Whether colour codes in brackets in the text are read as markup.
	/// </summary>
	public bool supportEncoding { get { return _supportEncoding; } set { _supportEncoding = value; } }

	public Overflow overflowMethod { get { return _overflowMethod; } set { _overflowMethod = value; } }

	public Color gradientTop { get { return _gradientTop; } set { _gradientTop = value; } }

	public Color gradientBottom { get { return _gradientBottom; } set { _gradientBottom = value; } }

	public Color effectColor { get { return _effectColor; } set { _effectColor = value; } }

	/// <summary>
	/// Size of the printed text; without a font this is the widget's width and height.
	/// </summary>
	public Vector2 printedSize
	{
		get { return new Vector2(width, height); }
	}

	/// <summary>
	/// Resizes the widget to the printed text, which is its own size here.
	/// </summary>
	public void AssumeNaturalSize()
	{
		Vector2 _size = printedSize;
		SetDimensions(Mathf.RoundToInt(_size.x), Mathf.RoundToInt(_size.y));
	}

	/// <summary>
	/// NGUI loads the label's settings into its text printer here; nothing is printed.
	/// </summary>
	public void UpdateNGUIText()
	{
	}
}
