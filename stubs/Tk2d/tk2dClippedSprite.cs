// Stands in for 2D Toolkit's tk2dClippedSprite (plain: keeps its clip rectangle, draws nothing).
using UnityEngine;

/// <summary>
/// A sprite showing only part of itself: ClipRect in 0..1 of the sprite's size.
/// </summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
	private Rect _clipRect = new Rect(0f, 0f, 1f, 1f);

	public Rect ClipRect { get { return _clipRect; } set { _clipRect = value; } }
}
