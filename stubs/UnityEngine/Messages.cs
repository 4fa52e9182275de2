// Part of the stand-in for Unity's engine API: calls script messages (Awake, Update, SendMessage...) by name, public or private.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags k_flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		/// <summary>The methods of that name on the script's class and its bases, most derived first.</summary>
		static MethodInfo[] Find(Type _type, string _name)
		{
			Dictionary<string, MethodInfo[]> _byName;
			if (!s_cache.TryGetValue(_type, out _byName))
			{
				_byName = new Dictionary<string, MethodInfo[]>();
				s_cache[_type] = _byName;
			}
			MethodInfo[] _methods;
			if (!_byName.TryGetValue(_name, out _methods))
			{
				List<MethodInfo> _list = new List<MethodInfo>();
				for (Type _t = _type; _t != null && _t != typeof(MonoBehaviour); _t = _t.BaseType)
				{
					foreach (MethodInfo _method in _t.GetMethods(k_flags))
					{
						if (_method.Name == _name && !_method.IsGenericMethodDefinition && _method.GetParameters().Length <= 1)
						{
							_list.Add(_method);
						}
					}
				}
				_methods = _list.ToArray();
				_byName[_name] = _methods;
			}
			return _methods;
		}

		/// <summary>The method to call with a value (one parameter that takes it) or without (no parameter).</summary>
		internal static MethodInfo FindForValue(Type _type, string _name, object _value, bool _hasValue)
		{
			MethodInfo _none = null;
			MethodInfo _one = null;
			foreach (MethodInfo _method in Find(_type, _name))
			{
				ParameterInfo[] _parameters = _method.GetParameters();
				if (_parameters.Length == 0)
				{
					_none = _none ?? _method;
				}
				else if (_value == null ? !_parameters[0].ParameterType.IsValueType : _parameters[0].ParameterType.IsInstanceOfType(_value) || IsEnumNumber(_parameters[0].ParameterType, _value))
				{
					_one = _one ?? _method;
				}
			}
			return _hasValue ? (_one ?? _none) : (_none ?? _one);
		}

		/// <summary>A number of an enum's underlying type, which a message taking that enum takes as Unity's does.</summary>
		static bool IsEnumNumber(Type _parameterType, object _value)
		{
			return _parameterType.IsEnum && _value.GetType() == Enum.GetUnderlyingType(_parameterType);
		}

		/// <summary>The argument list for a message: none, or the value (a number given for an enum parameter as that enum).</summary>
		static object[] Arguments(MethodInfo _method, object _value)
		{
			ParameterInfo[] _parameters = _method.GetParameters();
			if (_parameters.Length == 0)
			{
				return null;
			}
			return new object[] { _value != null && IsEnumNumber(_parameters[0].ParameterType, _value) ? Enum.ToObject(_parameters[0].ParameterType, _value) : _value };
		}

		/// <summary>Calls a message without parameter if the script has it; an exception is logged, as Unity does.</summary>
		internal static object Call(MonoBehaviour _behaviour, string _name)
		{
			foreach (MethodInfo _method in Find(_behaviour.GetType(), _name))
			{
				if (_method.GetParameters().Length == 0)
				{
					return Invoke(_behaviour, _method, null);
				}
			}
			return null;
		}

		/// <summary>Calls a message with one parameter (or none) if the script has it.</summary>
		internal static void Call(MonoBehaviour _behaviour, string _name, object _value)
		{
			MethodInfo _method = FindForValue(_behaviour.GetType(), _name, _value, true);
			if (_method != null)
			{
				Invoke(_behaviour, _method, Arguments(_method, _value));
			}
		}

		internal static bool Has(MonoBehaviour _behaviour, string _name)
		{
			return Find(_behaviour.GetType(), _name).Length > 0;
		}

		static object Invoke(MonoBehaviour _behaviour, MethodInfo _method, object[] _args)
		{
			try
			{
				return _method.Invoke(_behaviour, _args);
			}
			catch (TargetInvocationException _exception)
			{
				EngineHost.ReportException(_exception.InnerException ?? _exception);
				return null;
			}
		}

		/// <summary>SendMessage to one object: every MonoBehaviour on it, enabled or not, if the object is active.</summary>
		internal static bool SendTo(GameObject _gameObject, string _name, object _value)
		{
			if (!Object.IsAlive(_gameObject) || !_gameObject.activeInHierarchy)
			{
				return false;
			}
			bool _received = false;
			foreach (Component _component in _gameObject._components.ToArray())
			{
				MonoBehaviour _behaviour = _component as MonoBehaviour;
				if (_behaviour == null || _behaviour._destroyed)
				{
					continue;
				}
				MethodInfo _method = FindForValue(_behaviour.GetType(), _name, _value, _value != null);
				if (_method == null)
				{
					continue;
				}
				_received = true;
				Invoke(_behaviour, _method, Arguments(_method, _value));
			}
			return _received;
		}
	}
}
