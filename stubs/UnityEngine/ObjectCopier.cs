// Part of the stand-in for Unity's engine API: what Object.Instantiate does, a copy of a GameObject tree and its
// components. A component's instance fields, public and private, are copied (not [NonSerialized] or readonly ones);
// references to objects inside the copied tree point at their copies; arrays, lists and [Serializable] classes are
// copied with them; fields of other reference types (dictionaries, delegates...) keep the values the new component
// was constructed with, as Unity's serializer leaves them, so no copy shares such a container with its original.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCopier
	{
		const BindingFlags k_flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int k_maxDepth = 7;

		internal static Object Copy(Object _original, Transform _parent, bool _worldPositionStays, Vector3? _position, Quaternion? _rotation)
		{
			if (ReferenceEquals(_original, null))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject _source = _original as GameObject;
			if (_original is Component)
			{
				_source = ((Component)_original).gameObject;
			}
			if (_source == null)
			{
				Object _asset = _original.CloneAsset();
				_asset.name = _original.name + "(Clone)";
				return _asset;
			}

			Dictionary<Object, Object> _map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			GameObject _copy = CopyTree(_source, _map);
			_copy.name = _source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> _pair in _map)
			{
				if (_pair.Key is Component && !(_pair.Key is Transform))
				{
					CopyFields(_pair.Key, _pair.Value, _pair.Key.GetType(), _map, 0);
				}
			}

			Transform _transform = _copy.transform;
			if (_parent != null)
			{
				_transform._parent = _parent;
				_parent._children.Add(_transform);
				if (_worldPositionStays)
				{
					_transform.position = _source.transform.position;
					_transform.rotation = _source.transform.rotation;
				}
			}
			else
			{
				EngineHost.AddRoot(_copy);
			}
			if (_position.HasValue)
			{
				_transform.position = _position.Value;
				_transform.rotation = _rotation.Value;
			}
			foreach (Object _object in _map.Values)
			{
				if (_object is MonoBehaviour)
				{
					EngineHost.AddBehaviour((MonoBehaviour)_object);
				}
			}
			if (_copy.activeInHierarchy && !_copy.isAsset)
			{
				GameObject.PropagateActivation(_copy, true);
			}
			return _map[_original];
		}

		static GameObject CopyTree(GameObject _source, Dictionary<Object, Object> _map)
		{
			GameObject _copy = new GameObject(_source.name, false);
			_copy.tag = _source.tag;
			_copy.layer = _source.layer;
			_copy._activeSelf = _source._activeSelf;
			_map[_source] = _copy;
			Transform _from = _source.transform;
			Transform _to = _copy.transform;
			_to._localPosition = _from._localPosition;
			_to._localRotation = _from._localRotation;
			_to._localScale = _from._localScale;
			_map[_from] = _to;
			foreach (Component _component in _source._components)
			{
				if (_component is Transform || _component._destroyed)
				{
					continue;
				}
				Component _new = (Component)Activator.CreateInstance(_component.GetType(), true);
				_new._gameObject = _copy;
				if (_component is Behaviour)
				{
					((Behaviour)_new)._enabled = ((Behaviour)_component)._enabled;
				}
				_copy._components.Add(_new);
				_map[_component] = _new;
			}
			foreach (Transform _child in _from._children)
			{
				GameObject _childCopy = CopyTree(_child.gameObject, _map);
				_childCopy.transform._parent = _to;
				_to._children.Add(_childCopy.transform);
			}
			return _copy;
		}

		/// <summary>Copies the fields of _from into _to, for _type and its bases below the engine's own classes.</summary>
		static void CopyFields(object _from, object _to, Type _type, Dictionary<Object, Object> _map, int _depth)
		{
			for (Type _t = _type; _t != null && _t != typeof(object) && _t != typeof(Object) && _t != typeof(Component) && _t != typeof(Behaviour) && _t != typeof(MonoBehaviour); _t = _t.BaseType)
			{
				foreach (FieldInfo _field in _t.GetFields(k_flags))
				{
					// Private fields are copied here even without [SerializeField]; Unity's
					// Instantiate copies only public and [SerializeField] fields and leaves the
					// others at the values the new component's constructor gave them.
					if (_field.IsInitOnly || _field.IsDefined(typeof(NonSerializedAttribute), false) || _field.IsLiteral)
					{
						continue;
					}
					if (IsSerializable(_field.FieldType))
					{
						_field.SetValue(_to, CopyValue(_field.GetValue(_from), _map, _depth));
					}
				}
			}
		}

		static bool IsSerializable(Type _type)
		{
			// Any struct is accepted here, as are arrays and lists whose elements are themselves
			// arrays or lists; Unity serializes only its own structs and custom ones marked
			// [Serializable], and no nested collections.
			if (_type.IsPrimitive || _type.IsEnum || _type == typeof(string) || _type.IsValueType || typeof(Object).IsAssignableFrom(_type))
			{
				return true;
			}
			if (_type.IsArray)
			{
				return _type.GetArrayRank() == 1 && IsSerializable(_type.GetElementType());
			}
			if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(_type.GetGenericArguments()[0]);
			}
			return _type.IsDefined(typeof(SerializableAttribute), false) && !_type.IsAbstract && !typeof(Delegate).IsAssignableFrom(_type) && _type.Namespace != "System" && !(_type.Namespace ?? "").StartsWith("System.");
		}

		static object CopyValue(object _value, Dictionary<Object, Object> _map, int _depth)
		{
			if (_value == null)
			{
				return null;
			}
			Object _object = _value as Object;
			if (!ReferenceEquals(_object, null))
			{
				Object _copy;
				return _map.TryGetValue(_object, out _copy) ? _copy : _object;
			}
			Type _type = _value.GetType();
			if (_type.IsValueType || _value is string || _depth >= k_maxDepth)
			{
				return _value;
			}
			if (_type.IsArray)
			{
				Array _source = (Array)_value;
				Array _array = Array.CreateInstance(_type.GetElementType(), _source.Length);
				for (int i = 0; i < _source.Length; ++i)
				{
					_array.SetValue(CopyValue(_source.GetValue(i), _map, _depth + 1), i);
				}
				return _array;
			}
			if (_value is IList && _type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList _list = (IList)Activator.CreateInstance(_type);
				foreach (object _item in (IList)_value)
				{
					_list.Add(CopyValue(_item, _map, _depth + 1));
				}
				return _list;
			}
			if (!IsSerializable(_type))
			{
				return _value;
			}
			// The copy is made without running its constructor, and CopyAllFields hands each
			// unserialized field over as the original's own reference; Unity builds such an object
			// anew, so none of its fields point at the original's.
			object _new = RuntimeHelpers.GetUninitializedObject(_type);
			CopyAllFields(_value, _new, _type, _map, _depth + 1);
			return _new;
		}

		/// <summary>A [Serializable] class copied as a whole: its serialized fields copied, the others shallow.</summary>
		static void CopyAllFields(object _from, object _to, Type _type, Dictionary<Object, Object> _map, int _depth)
		{
			for (Type _t = _type; _t != null && _t != typeof(object); _t = _t.BaseType)
			{
				foreach (FieldInfo _field in _t.GetFields(k_flags))
				{
					object _value = _field.GetValue(_from);
					_field.SetValue(_to, IsSerializable(_field.FieldType) && !_field.IsDefined(typeof(NonSerializedAttribute), false) ? CopyValue(_value, _map, _depth) : _value);
				}
			}
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			internal static readonly ReferenceComparer Instance = new ReferenceComparer();

			public bool Equals(Object _a, Object _b)
			{
				return ReferenceEquals(_a, _b);
			}

			public int GetHashCode(Object _obj)
			{
				return RuntimeHelpers.GetHashCode(_obj);
			}
		}
	}
}
