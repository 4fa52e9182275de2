// Stands in for NGUI's UIWrapContent (plain: lays out and recycles child rows; draws nothing).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a small pool of child rows for a long list. Children stand itemSize apart along the
/// scroll axis; as the panel's clip moves, rows that leave one end move to the other, and
/// onInitializeItem tells the owner which real index each row now shows. Real indices follow the
/// position: 0, 1, 2 to the right, or 0, -1, -2 downwards; with minIndex != maxIndex a row is
/// only moved to an index inside that range.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject _go, int _wrapIndex, int _realIndex);

	public int itemSize = 100;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	private UIPanel _panel;
	private UIScrollView _scroll;
	private bool _horizontal = false;
	private List<Transform> _children = new List<Transform>();

	void Start()
	{
		ResetChildPositions();
		WrapContent();
	}

	void OnDestroy()
	{
		if (_panel != null)
		{
			_panel.onClipMove -= OnMove;
		}
	}

	void OnMove(UIPanel _movedPanel)
	{
		WrapContent();
	}

	/// <summary>
	/// Finds the panel above and its scroll view, which gives the axis; hooks the clip moves once.
	/// </summary>
	private bool CacheScrollView()
	{
		if (_panel == null)
		{
			_panel = GetComponentInParent<UIPanel>();

			if (_panel == null)
			{
				return false;
			}
			_panel.onClipMove += OnMove;
		}

		if (_scroll == null)
		{
			_scroll = _panel.GetComponent<UIScrollView>();
		}

		_horizontal = _scroll != null && _scroll.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	private void GatherChildren()
	{
		_children.Clear();
		Transform _trans = transform;

		for (int i = 0; i < _trans.childCount; ++i)
		{
			_children.Add(_trans.GetChild(i));
		}
	}

	/// <summary>
	/// Puts the children back in a row from the origin, in child order, and fills each.
	/// </summary>
	public void ResetChildPositions()
	{
		CacheScrollView();
		GatherChildren();

		for (int i = 0; i < _children.Count; ++i)
		{
			Transform _child = _children[i];
			_child.localPosition = _horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(_child, i);
		}
	}

	/// <summary>
	/// Wraps the rows around the panel's view (as its clip moving would), then fills every row again for the index it
	/// stands at.
	/// </summary>
	public void UpdateAllItem()
	{
		CacheScrollView();

		if (_children.Count == 0)
		{
			GatherChildren();
		}

		WrapContent();

		for (int i = 0; i < _children.Count; ++i)
		{
			UpdateItem(_children[i], i);
		}
	}

	/// <summary>
	/// Moves the rows that lie more than half the pool's length from the centre of the panel's
	/// view to the other end, and fills the moved ones.
	/// </summary>
	public void WrapContent()
	{
		if (!CacheScrollView())
		{
			return;
		}

		if (_children.Count == 0)
		{
			GatherChildren();
		}

		if (_children.Count == 0 || itemSize == 0)
		{
			return;
		}

		float _extents = itemSize * _children.Count * 0.5f;
		Vector4 _clip = _panel.baseClipRegion;
		Vector2 _offset = _panel.clipOffset;
		Vector3 _center = new Vector3(_clip.x + _offset.x, _clip.y + _offset.y, 0f);
		_center = transform.InverseTransformPoint(_panel.transform.TransformPoint(_center));

		for (int i = 0; i < _children.Count; ++i)
		{
			Transform _child = _children[i];
			Vector3 _pos = _child.localPosition;
			bool _moved = false;

			while (true)
			{
				float _distance = _horizontal ? _pos.x - _center.x : _pos.y - _center.y;
				float _step = 0f;

				if (_distance < -_extents)
				{
					_step = _extents * 2f;
				}
				else if (_distance > _extents)
				{
					_step = -_extents * 2f;
				}
				else
				{
					break;
				}

				Vector3 _next = _pos;

				if (_horizontal)
				{
					_next.x += _step;
				}
				else
				{
					_next.y += _step;
				}

				int _realIndex = RealIndex(_next);

				if (minIndex != maxIndex && (_realIndex < minIndex || _realIndex > maxIndex))
				{
					break;
				}

				_pos = _next;
				_moved = true;
			}

			if (_moved)
			{
				_child.localPosition = _pos;
				UpdateItem(_child, i);
			}
		}
	}

	private int RealIndex(Vector3 _pos)
	{
		return _horizontal ? Mathf.RoundToInt(_pos.x / itemSize) : Mathf.RoundToInt(_pos.y / itemSize);
	}

	/// <summary>
	/// Tells the owner which real index the row at wrap index _index now shows.
	/// </summary>
	protected virtual void UpdateItem(Transform _item, int _index)
	{
		if (onInitializeItem != null && itemSize != 0)
		{
			onInitializeItem(_item.gameObject, _index, RealIndex(_item.localPosition));
		}
	}
}
