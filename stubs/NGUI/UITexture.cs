// Stands in for NGUI's UITexture (plain: keeps its texture and material; draws nothing).
using UnityEngine;

/// <summary>
/// A widget showing a whole texture.
/// </summary>
public class UITexture : UIBasicSprite
{
	private Material _material;
	private Texture _mainTexture;

	public Material material { get { return _material; } set { _material = value; } }

	public Texture mainTexture { get { return _mainTexture; } set { _mainTexture = value; } }
}
