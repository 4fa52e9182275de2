// Stands in for NGUI's UISprite (plain: keeps atlas, sprite name and border; draws nothing).
using UnityEngine;

/// <summary>
/// A sprite from an atlas, named by spriteName.
/// </summary>
public class UISprite : UIBasicSprite
{
	private UIAtlas _atlas;
	private string _spriteName;
	private Vector4 _border = Vector4.zero;

	public UIAtlas atlas { get { return _atlas; } set { _atlas = value; } }

	public string spriteName { get { return _spriteName; } set { _spriteName = value; } }

	/// <summary>
	/// Sliced border in pixels (left, bottom, right, top); zero until set, as no atlas data is
	/// read.
	/// </summary>
	public Vector4 border { get { return _border; } set { _border = value; } }
}
