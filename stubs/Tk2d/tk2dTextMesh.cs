// Stands in for 2D Toolkit's tk2dTextMesh (plain: keeps text and colour, builds no mesh).
using UnityEngine;

/// <summary>
/// Text drawn from a bitmap font; Commit applies the changed text.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
	private string _text = string.Empty;
	private Color _color = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}

	public Color color { get { return _color; } set { _color = value; } }

	/// <summary>
	/// 2D Toolkit rebuilds the text mesh here; nothing is drawn, so there is nothing to build.
	/// </summary>
	public void Commit()
	{
	}
}
