// Stands in for NGUI's UIPanel (plain: keeps alpha, depth and clipping; draws nothing).
using UnityEngine;

/// <summary>
/// A clipped area holding widgets. Moving the clip offset tells the listeners, as scrolling
/// lists rely on.
/// </summary>
public class UIPanel : MonoBehaviour
{
	public delegate void OnClippingMoved(UIPanel _panel);

	/// <summary>
	/// Called after the clip offset changes.
	/// </summary>
	public OnClippingMoved onClipMove;

	private float _alpha = 1f;
	private int _depth = 0;
	private Vector2 _clipOffset = Vector2.zero;
	private Vector4 _baseClipRegion = Vector4.zero;
	private Vector2 _clipSoftness = Vector2.zero;

	public float alpha
	{
		get { return _alpha; }
		set { _alpha = Mathf.Clamp01(value); }
	}

	public int depth { get { return _depth; } set { _depth = value; } }

	public Vector2 clipOffset
	{
		get { return _clipOffset; }
		set
		{
			if (_clipOffset != value)
			{
				_clipOffset = value;

				if (onClipMove != null)
				{
					onClipMove(this);
				}
			}
		}
	}

	/// <summary>
	/// Clip centre (x, y) and size (z, w) in the panel's local space.
	/// </summary>
	public Vector4 baseClipRegion { get { return _baseClipRegion; } set { _baseClipRegion = value; } }

	public Vector2 clipSoftness { get { return _clipSoftness; } set { _clipSoftness = value; } }

	/// <summary>
	/// Size of the clipped view; a panel with no clip region sees the whole screen.
	/// </summary>
	public Vector2 GetViewSize()
	{
		if (_baseClipRegion.z <= 0f && _baseClipRegion.w <= 0f)
		{
			return new Vector2(Screen.width, Screen.height);
		}
		return new Vector2(_baseClipRegion.z, _baseClipRegion.w);
	}

	/// <summary>
	/// NGUI redraws the panel here; nothing is drawn.
	/// </summary>
	public void Refresh()
	{
	}
}
