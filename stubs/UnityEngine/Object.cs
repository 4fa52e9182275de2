// Part of the stand-in for Unity's engine API (UnityEngine.Object): names, copies, destroy and lookup.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextInstanceId = 1;

		string _name;
		int _instanceId;
		internal bool _destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return _name; }
		internal virtual void SetName(string _value) { _name = _value; }

		public int GetInstanceID()
		{
			// An ID is given here on first request, counting up from 1, so IDs follow call order;
			// Unity fixes an object's ID when it is made.
			if (_instanceId == 0)
			{
				_instanceId = s_nextInstanceId++;
			}
			return _instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool IsAlive(Object _obj)
		{
			return !ReferenceEquals(_obj, null) && !_obj._destroyed;
		}

		/// <summary>Copies an asset other than a GameObject or component: a shallow copy.</summary>
		internal virtual Object CloneAsset()
		{
			Object _copy = (Object)MemberwiseClone();
			_copy._instanceId = 0;
			return _copy;
		}

		public static T Instantiate<T>(T _original) where T : Object { return (T)Instantiate((Object)_original); }
		public static T Instantiate<T>(T _original, Transform _parent) where T : Object { return (T)Instantiate((Object)_original, _parent, false); }
		public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object { return (T)Instantiate((Object)_original, _parent, _worldPositionStays); }
		public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object { return (T)Instantiate((Object)_original, _position, _rotation, null); }
		public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object { return (T)Instantiate((Object)_original, _position, _rotation, _parent); }

		public static Object Instantiate(Object _original)
		{
			return ObjectCopier.Copy(_original, null, false, null, null);
		}

		public static Object Instantiate(Object _original, Transform _parent)
		{
			return ObjectCopier.Copy(_original, _parent, false, null, null);
		}

		public static Object Instantiate(Object _original, Transform _parent, bool _worldPositionStays)
		{
			return ObjectCopier.Copy(_original, _parent, _worldPositionStays, null, null);
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			return ObjectCopier.Copy(_original, null, false, _position, _rotation);
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation, Transform _parent)
		{
			return ObjectCopier.Copy(_original, _parent, false, _position, _rotation);
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object _obj)
		{
			Destroy(_obj, 0f);
		}

		/// <summary>Destroys the object at the end of the first frame at least _delay seconds from now.</summary>
		public static void Destroy(Object _obj, float _delay)
		{
			if (!IsAlive(_obj))
			{
				return;
			}
			EngineHost.QueueDestroy(_obj, _delay);
		}

		public static void DestroyImmediate(Object _obj)
		{
			DestroyImmediate(_obj, false);
		}

		public static void DestroyImmediate(Object _obj, bool _allowDestroyingAssets)
		{
			// The flag is ignored here, so any live object, asset or not, is destroyed at once;
			// Unity's refuses to destroy an asset unless the flag is true and logs an error.
			if (IsAlive(_obj))
			{
				_obj.DestroyNow();
			}
		}

		public static void DestroyObject(Object _obj)
		{
			Destroy(_obj, 0f);
		}

		public static void DestroyObject(Object _obj, float _delay)
		{
			Destroy(_obj, _delay);
		}

		/// <summary>Keeps the object's root GameObject through scene loads.</summary>
		public static void DontDestroyOnLoad(Object _target)
		{
			GameObject _gameObject = _target as GameObject;
			if (_target is Component)
			{
				_gameObject = ((Component)_target).gameObject;
			}
			if (IsAlive(_gameObject))
			{
				// A child object here marks its root to be kept; Unity's works only on a root
				// GameObject or its components, and warns for any other.
				_gameObject.transform.root.gameObject._dontDestroyOnLoad = true;
			}
		}

		internal virtual void DestroyNow()
		{
			_destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>The first active object of the type in the scene, or null.</summary>
		public static Object FindObjectOfType(Type _type)
		{
			foreach (Object _obj in EngineHost.EnumerateActive(_type))
			{
				return _obj;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> _list = new List<T>();
			foreach (Object _obj in EngineHost.EnumerateActive(typeof(T)))
			{
				_list.Add((T)_obj);
			}
			return _list.ToArray();
		}

		public static Object[] FindObjectsOfType(Type _type)
		{
			return new List<Object>(EngineHost.EnumerateActive(_type)).ToArray();
		}

		/// <summary>False for null and for a destroyed object, as in Unity.</summary>
		public static implicit operator bool(Object _obj)
		{
			return IsAlive(_obj);
		}

		public static bool operator ==(Object _a, Object _b)
		{
			if (ReferenceEquals(_a, _b))
			{
				return true;
			}
			if (ReferenceEquals(_a, null))
			{
				return !IsAlive(_b);
			}
			if (ReferenceEquals(_b, null))
			{
				return !IsAlive(_a);
			}
			return false;
		}

		public static bool operator !=(Object _a, Object _b)
		{
			return !(_a == _b);
		}

		public override bool Equals(object _other)
		{
			Object _obj = _other as Object;
			if (_obj == null && _other != null && !(_other is Object))
			{
				return false;
			}
			return this == _obj;
		}

		public override int GetHashCode()
		{
			return GetInstanceID();
		}
	}
}
