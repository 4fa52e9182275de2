// Part of the stand-in for Unity's engine API (UnityEngine.Transform): place in the tree and position/rotation/scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition = Vector3.zero;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform _t = this;
				while (_t._parent != null)
				{
					_t = _t._parent;
				}
				return _t;
			}
		}

		public int childCount { get { return _children.Count; } }

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		/// <summary>World position through the parent chain (translation, rotation and scale).</summary>
		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies the scales axis by axis down the chain, whereas Unity derives lossyScale from
		/// the world matrix, so the two can differ once a level is rotated under a parent with
		/// uneven scale.
		/// </summary>
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Applies lossyScale, then world rotation and position, rather than Unity's full matrix,
		/// so under a rotated level with an unevenly scaled parent Unity keeps a shear this drops;
		/// position, InverseTransformPoint and SetParent inherit this.
		/// </summary>
		public Vector3 TransformPoint(Vector3 _point)
		{
			return position + rotation * Vector3.Scale(lossyScale, _point);
		}

		public Vector3 InverseTransformPoint(Vector3 _point)
		{
			Vector3 _local = Quaternion.Inverse(rotation) * (_point - position);
			Vector3 _scale = lossyScale;
			return new Vector3(Divide(_local.x, _scale.x), Divide(_local.y, _scale.y), Divide(_local.z, _scale.z));
		}

		static float Divide(float _value, float _by)
		{
			return _by == 0f ? 0f : _value / _by;
		}

		public Vector3 TransformDirection(Vector3 _direction) { return rotation * _direction; }

		public void SetParent(Transform _newParent)
		{
			SetParent(_newParent, true);
		}

		/// <summary>Moves this object under another (null: to the scene root); OnEnable/OnDisable follow a change of activeInHierarchy.</summary>
		public void SetParent(Transform _newParent, bool _worldPositionStays)
		{
			if (_newParent == _parent)
			{
				return;
			}
			if (_newParent != null && _newParent.IsChildOf(this))
			{
				Debug.LogError("Can't set a parent to one of its own children.");
				return;
			}
			Vector3 _worldPosition = position;
			Quaternion _worldRotation = rotation;
			Vector3 _worldScale = lossyScale;
			bool _wasActive = _gameObject.activeInHierarchy;
			if (_parent == null)
			{
				EngineHost.RemoveRoot(_gameObject);
			}
			DetachFromParent();
			if (_newParent == null)
			{
				EngineHost.AddRoot(_gameObject);
			}
			else
			{
				_parent = _newParent;
				_newParent._children.Add(this);
			}
			if (_worldPositionStays)
			{
				position = _worldPosition;
				rotation = _worldRotation;
				Vector3 _parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(Divide(_worldScale.x, _parentScale.x), Divide(_worldScale.y, _parentScale.y), Divide(_worldScale.z, _parentScale.z));
			}
			bool _isActive = _gameObject.activeInHierarchy;
			if (_wasActive != _isActive)
			{
				GameObject.PropagateActivation(_gameObject, _isActive);
			}
		}

		internal void DetachFromParent()
		{
			if (_parent != null)
			{
				_parent._children.Remove(this);
				_parent = null;
			}
		}

		public Transform GetChild(int _index)
		{
			if (_index < 0 || _index >= _children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return _children[_index];
		}

		/// <summary>Finds a child by name, or by a path "A/B" below this one; inactive children too.</summary>
		public Transform Find(string _name)
		{
			Transform _current = this;
			foreach (string _part in _name.Split('/'))
			{
				if (_part.Length == 0)
				{
					continue;
				}
				Transform _next = null;
				foreach (Transform _child in _current._children)
				{
					if (_child.name == _part)
					{
						_next = _child;
						break;
					}
				}
				if (_next == null)
				{
					return null;
				}
				_current = _next;
			}
			return _current;
		}

		public Transform FindChild(string _name)
		{
			return Find(_name);
		}

		List<Transform> Siblings()
		{
			return _parent != null ? _parent._children : EngineHost.RootTransforms();
		}

		public int GetSiblingIndex()
		{
			return Math.Max(0, Siblings().IndexOf(this));
		}

		public void SetSiblingIndex(int _index)
		{
			if (_parent == null)
			{
				EngineHost.MoveRoot(_gameObject, _index);
				return;
			}
			MoveWithin(_parent._children, _index);
		}

		void MoveWithin(List<Transform> _list, int _index)
		{
			_list.Remove(this);
			_list.Insert(Math.Max(0, Math.Min(_index, _list.Count)), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public void DetachChildren()
		{
			foreach (Transform _child in _children.ToArray())
			{
				_child.SetParent(null, true);
			}
		}

		/// <summary>True when this is _parent or lies below it.</summary>
		public bool IsChildOf(Transform _ancestor)
		{
			for (Transform _t = this; _t != null; _t = _t._parent)
			{
				if (_t == _ancestor)
				{
					return true;
				}
			}
			return false;
		}

		public void Rotate(Vector3 _eulers) { Rotate(_eulers, Space.Self); }
		public void Rotate(float _x, float _y, float _z) { Rotate(new Vector3(_x, _y, _z), Space.Self); }
		public void Rotate(float _x, float _y, float _z, Space _relativeTo) { Rotate(new Vector3(_x, _y, _z), _relativeTo); }

		public void Rotate(Vector3 _eulers, Space _relativeTo)
		{
			Quaternion _turn = Quaternion.Euler(_eulers);
			if (_relativeTo == Space.Self)
			{
				localRotation = _localRotation * _turn;
			}
			else
			{
				rotation = _turn * rotation;
			}
		}

		public void Rotate(Vector3 _axis, float _angle)
		{
			localRotation = _localRotation * Quaternion.AngleAxis(_angle, _axis);
		}

		/// <summary>This transform and all below it, depth first, as a list taken now.</summary>
		internal List<Transform> SelfAndDescendants()
		{
			List<Transform> _result = new List<Transform>();
			AddSelfAndDescendants(_result);
			return _result;
		}

		void AddSelfAndDescendants(List<Transform> _result)
		{
			_result.Add(this);
			foreach (Transform _child in _children)
			{
				_child.AddSelfAndDescendants(_result);
			}
		}

		/// <summary>The children as they are when the loop starts.</summary>
		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}
}
