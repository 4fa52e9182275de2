// Stands in for NGUI's UIWidget (plain: keeps colour, depth, size and pivot; draws nothing).
using UnityEngine;

/// <summary>
/// Base of every NGUI widget: a coloured rectangle of a given size, pivot and depth inside a
/// panel.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	private Color _color = Color.white;
	private Pivot _pivot = Pivot.Center;
	private int _depth = 0;
	private int _width = 100;
	private int _height = 100;
	private UIPanel _panel;

	public Color color { get { return _color; } set { _color = value; } }

	public float alpha
	{
		get { return _color.a; }
		set { _color.a = value; }
	}

	public int depth { get { return _depth; } set { _depth = value; } }

	public Pivot pivot { get { return _pivot; } set { _pivot = value; } }

	public int width { get { return _width; } set { _width = value; } }

	public int height { get { return _height; } set { _height = value; } }

	public Transform cachedTransform { get { return transform; } }

	/// <summary>
	/// The nearest panel on this object or above it, found on first use.
	/// </summary>
	public UIPanel panel
	{
		get
		{
			if (_panel == null)
			{
				_panel = GetComponentInParent<UIPanel>();
			}
			return _panel;
		}
	}

	public void SetDimensions(int _w, int _h)
	{
		_width = _w;
		_height = _h;
	}

	/// <summary>
	/// Snaps the local position to whole pixels; with no art loaded the size stays as it is.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 _pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(_pos.x), Mathf.Round(_pos.y), Mathf.Round(_pos.z));
	}

	/// <summary>
	/// Fits the BoxCollider on this object, if any, to the widget's rectangle around its pivot.
	/// </summary>
	public void ResizeCollider()
	{
		BoxCollider _box = GetComponent<BoxCollider>();

		if (_box == null)
		{
			return;
		}

		int _pivotIndex = (int)_pivot;
		float _px = (_pivotIndex % 3) * 0.5f;
		float _py = 1f - (_pivotIndex / 3) * 0.5f;
		_box.center = new Vector3((0.5f - _px) * _width, (0.5f - _py) * _height, _box.center.z);
		_box.size = new Vector3(_width, _height, _box.size.z);
	}

	/// <summary>
	/// NGUI rebuilds geometry here; nothing is drawn, so there is nothing to rebuild.
	/// </summary>
	public void Update()
	{
	}
}
