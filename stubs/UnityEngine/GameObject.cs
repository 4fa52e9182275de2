// Part of the stand-in for Unity's engine API (UnityEngine.GameObject): a node of the object tree with components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		internal bool _dontDestroyOnLoad;
		/// <summary>True on the root of a prefab registered with the host: no messages, not in the scene.</summary>
		internal bool _isAsset;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string _name) : this(_name, true)
		{
		}

		public GameObject(string _name, params Type[] _componentTypes) : this(_name, true)
		{
			foreach (Type _type in _componentTypes)
			{
				AddComponent(_type);
			}
		}

		internal GameObject(string _name, bool _inScene)
		{
			name = _name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			if (_inScene)
			{
				EngineHost.AddRoot(this);
			}
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as the tag. Unity's setter instead throws a UnityException for a
		/// tag that is not defined in the project's tag list.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		/// <summary>
		/// Any int is kept as the layer. Unity accepts only layers 0 to 31 and logs an error for a
		/// value outside that range.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return _activeSelf; } }

		/// <summary>True when this object and all its parents are active.</summary>
		public bool activeInHierarchy
		{
			get
			{
				for (Transform _t = _transform; _t != null; _t = _t._parent)
				{
					if (!_t._gameObject._activeSelf || _t._gameObject._destroyed)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>True when the object belongs to a prefab registered with the host rather than to the scene.</summary>
		internal bool isAsset
		{
			get { return _transform.root._gameObject._isAsset; }
		}

		/// <summary>Sets the object active or not, sending OnEnable/OnDisable (and a first Awake) down the tree.</summary>
		public void SetActive(bool value)
		{
			if (value == _activeSelf || _destroyed)
			{
				return;
			}
			bool _wasActive = activeInHierarchy;
			_activeSelf = value;
			bool _isActive = activeInHierarchy;
			if (_wasActive != _isActive)
			{
				PropagateActivation(this, _isActive);
			}
		}

		/// <summary>
		/// Sends the activation messages to an object whose activeInHierarchy changed, and to its active children; on
		/// deactivation to every child, so that a child which the object's OnDisable switched off gets its OnDisable too
		/// (a script that was never enabled gets none).
		/// </summary>
		internal static void PropagateActivation(GameObject _gameObject, bool _active)
		{
			if (_gameObject.isAsset)
			{
				return;
			}
			foreach (Component _component in _gameObject._components.ToArray())
			{
				MonoBehaviour _behaviour = _component as MonoBehaviour;
				if (_behaviour == null || _behaviour._gameObject != _gameObject)
				{
					continue;
				}
				if (_active)
				{
					_behaviour.OnObjectActivated();
				}
				else
				{
					_behaviour.OnObjectDeactivated();
				}
			}
			foreach (Transform _child in _gameObject._transform._children.ToArray())
			{
				if (_child._gameObject._activeSelf || !_active)
				{
					PropagateActivation(_child._gameObject, _active);
				}
			}
		}

		public bool CompareTag(string _value)
		{
			return _tag == _value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a component; a MonoBehaviour on an active object gets Awake and OnEnable at once, Start before its first Update.</summary>
		public Component AddComponent(Type _type)
		{
			foreach (RequireComponent _require in _type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type _required in new Type[] { _require.m_Type0, _require.m_Type1, _require.m_Type2 })
				{
					if (_required != null && GetComponent(_required) == null)
					{
						AddComponent(_required);
					}
				}
			}
			// No DisallowMultipleComponent check is made here, so a second copy of such a type is
			// added. Unity instead logs an error and returns null.
			Component _component = (Component)Activator.CreateInstance(_type, true);
			_component._gameObject = this;
			_components.Add(_component);
			MonoBehaviour _behaviour = _component as MonoBehaviour;
			if (_behaviour != null)
			{
				EngineHost.AddBehaviour(_behaviour);
				if (activeInHierarchy && !isAsset)
				{
					_behaviour.OnObjectActivated();
				}
			}
			return _component;
		}

		internal void RemoveComponent(Component _component)
		{
			_components.Remove(_component);
		}

		static bool Matches(Component _component, Type _type)
		{
			return _component != null && !_component._destroyed && _type.IsAssignableFrom(_component.GetType());
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type _type)
		{
			foreach (Component _component in _components)
			{
				if (Matches(_component, _type))
				{
					return _component;
				}
			}
			return null;
		}

		public Component GetComponent(string _type)
		{
			foreach (Component _component in _components)
			{
				if (!_component._destroyed && (_component.GetType().Name == _type || _component.GetType().FullName == _type))
				{
					return _component;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> _result = new List<T>();
			GetComponents(_result);
			return _result.ToArray();
		}

		public void GetComponents<T>(List<T> _result)
		{
			_result.Clear();
			foreach (Component _component in GetComponents(typeof(T)))
			{
				_result.Add((T)(object)_component);
			}
		}

		public Component[] GetComponents(Type _type)
		{
			return _components.FindAll(_c => Matches(_c, _type)).ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		public T GetComponentInChildren<T>(bool _includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), _includeInactive);
		}

		public Component GetComponentInChildren(Type _type)
		{
			return GetComponentInChildren(_type, false);
		}

		/// <summary>The first component of the type on this object or below it, depth first.</summary>
		public Component GetComponentInChildren(Type _type, bool _includeInactive)
		{
			List<Component> _result = new List<Component>();
			CollectInChildren(this, _type, _includeInactive, _result, true);
			return _result.Count > 0 ? _result[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool _includeInactive)
		{
			List<T> _result = new List<T>();
			GetComponentsInChildren(_includeInactive, _result);
			return _result.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> _result)
		{
			GetComponentsInChildren(false, _result);
		}

		public void GetComponentsInChildren<T>(bool _includeInactive, List<T> _result)
		{
			_result.Clear();
			foreach (Component _component in GetComponentsInChildren(typeof(T), _includeInactive))
			{
				_result.Add((T)(object)_component);
			}
		}

		public Component[] GetComponentsInChildren(Type _type)
		{
			return GetComponentsInChildren(_type, false);
		}

		public Component[] GetComponentsInChildren(Type _type, bool _includeInactive)
		{
			List<Component> _result = new List<Component>();
			CollectInChildren(this, _type, _includeInactive, _result, false);
			return _result.ToArray();
		}

		static bool CollectInChildren(GameObject _gameObject, Type _type, bool _includeInactive, List<Component> _result, bool _firstOnly)
		{
			if (!_includeInactive && !_gameObject.activeInHierarchy)
			{
				return false;
			}
			foreach (Component _component in _gameObject._components)
			{
				if (Matches(_component, _type))
				{
					_result.Add(_component);
					if (_firstOnly)
					{
						return true;
					}
				}
			}
			foreach (Transform _child in _gameObject._transform._children)
			{
				if (CollectInChildren(_child._gameObject, _type, _includeInactive, _result, _firstOnly))
				{
					return true;
				}
			}
			return false;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		/// <summary>The first component of the type on this active object or one of its parents.</summary>
		public Component GetComponentInParent(Type _type)
		{
			Component[] _found = GetComponentsInParent(_type, false);
			return _found.Length > 0 ? _found[0] : null;
		}

		public T[] GetComponentsInParent<T>()
		{
			return GetComponentsInParent<T>(false);
		}

		public T[] GetComponentsInParent<T>(bool _includeInactive)
		{
			return Array.ConvertAll(GetComponentsInParent(typeof(T), _includeInactive), _c => (T)(object)_c);
		}

		public Component[] GetComponentsInParent(Type _type, bool _includeInactive)
		{
			List<Component> _result = new List<Component>();
			for (Transform _t = _transform; _t != null; _t = _t._parent)
			{
				if (_includeInactive || _t._gameObject.activeInHierarchy)
				{
					_result.AddRange(_t._gameObject.GetComponents(_type));
				}
			}
			return _result.ToArray();
		}

		public void SendMessage(string _methodName) { SendMessage(_methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string _methodName, object _value) { SendMessage(_methodName, _value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string _methodName, SendMessageOptions _options) { SendMessage(_methodName, null, _options); }

		/// <summary>Calls the method of that name on every MonoBehaviour of this active object.</summary>
		public void SendMessage(string _methodName, object _value, SendMessageOptions _options)
		{
			if (!Messages.SendTo(this, _methodName, _value) && _options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + _methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string _methodName) { BroadcastMessage(_methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string _methodName, object _parameter) { BroadcastMessage(_methodName, _parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string _methodName, SendMessageOptions _options) { BroadcastMessage(_methodName, null, _options); }

		/// <summary>Sends the message to this object and every object below it.</summary>
		public void BroadcastMessage(string _methodName, object _parameter, SendMessageOptions _options)
		{
			bool _received = false;
			foreach (Transform _t in _transform.SelfAndDescendants())
			{
				_received |= Messages.SendTo(_t._gameObject, _methodName, _parameter);
			}
			if (!_received && _options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + _methodName + " has no receiver!");
			}
		}

		public void SendMessageUpwards(string _methodName) { SendMessageUpwards(_methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string _methodName, object _value) { SendMessageUpwards(_methodName, _value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string _methodName, SendMessageOptions _options) { SendMessageUpwards(_methodName, null, _options); }

		/// <summary>Sends the message to this object and each of its parents.</summary>
		public void SendMessageUpwards(string _methodName, object _value, SendMessageOptions _options)
		{
			bool _received = false;
			for (Transform _t = _transform; _t != null; _t = _t._parent)
			{
				_received |= Messages.SendTo(_t._gameObject, _methodName, _value);
			}
			if (!_received && _options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessageUpwards " + _methodName + " has no receiver!");
			}
		}

		/// <summary>Finds an active object by name, or by a path "A/B" (a leading "/" starts at a root).</summary>
		public static GameObject Find(string _name)
		{
			string _first = _name;
			string _rest = null;
			bool _fromRoot = _name.StartsWith("/");
			if (_fromRoot)
			{
				_name = _name.Substring(1);
			}
			int _slash = _name.IndexOf('/');
			if (_slash >= 0)
			{
				_first = _name.Substring(0, _slash);
				_rest = _name.Substring(_slash + 1);
			}
			else
			{
				_first = _name;
			}
			foreach (GameObject _root in EngineHost.Roots())
			{
				foreach (Transform _t in _root._transform.SelfAndDescendants())
				{
					if (_fromRoot && _t != _root._transform)
					{
						break;
					}
					if (_t.name != _first || !_t._gameObject.activeInHierarchy)
					{
						continue;
					}
					Transform _found = _rest == null ? _t : _t.Find(_rest);
					if (_found != null && _found._gameObject.activeInHierarchy)
					{
						return _found._gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>Sends OnDisable and OnDestroy down the tree, then takes the tree out of the scene.</summary>
		internal override void DestroyNow()
		{
			if (_destroyed)
			{
				return;
			}
			if (activeInHierarchy)
			{
				PropagateActivation(this, false);
			}
			foreach (Transform _t in _transform.SelfAndDescendants())
			{
				foreach (Component _component in _t._gameObject._components.ToArray())
				{
					_component.DestroyComponent(true);
				}
				_t._gameObject._destroyed = true;
			}
			_transform.DetachFromParent();
			EngineHost.RemoveRoot(this);
		}
	}
}
