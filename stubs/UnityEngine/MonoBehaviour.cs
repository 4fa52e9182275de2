// Part of the stand-in for Unity's engine API (UnityEngine.MonoBehaviour): script messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
		/// <summary>True between an OnEnable and the next OnDisable.</summary>
		internal bool _enableSent;
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

		/// <summary>Awake the first time the object is active, then OnEnable when enabled.</summary>
		internal void OnObjectActivated()
		{
			if (_destroyed)
			{
				return;
			}
			if (!_awoken)
			{
				_awoken = true;
				Messages.Call(this, "Awake");
			}
			if (_enabled && !_enableSent && !_destroyed && _gameObject.activeInHierarchy)
			{
				_enableSent = true;
				Messages.Call(this, "OnEnable");
			}
		}

		/// <summary>OnDisable, and the object's coroutines stop, as when Unity deactivates an object.</summary>
		internal void OnObjectDeactivated()
		{
			if (_enableSent)
			{
				_enableSent = false;
				Messages.Call(this, "OnDisable");
			}
			StopAllCoroutines();
		}

		internal override void OnEnabledChanged()
		{
			if (!_awoken || _destroyed || !_gameObject.activeInHierarchy || _gameObject.isAsset)
			{
				return;
			}
			if (_enabled && !_enableSent)
			{
				_enableSent = true;
				Messages.Call(this, "OnEnable");
			}
			else if (!_enabled && _enableSent)
			{
				_enableSent = false;
				Messages.Call(this, "OnDisable");
			}
		}

		internal override void DestroyComponent(bool _withObject)
		{
			if (_destroyed)
			{
				return;
			}
			if (_enableSent)
			{
				_enableSent = false;
				Messages.Call(this, "OnDisable");
			}
			StopAllCoroutines();
			if (_awoken)
			{
				Messages.Call(this, "OnDestroy");
			}
			EngineHost.RemoveBehaviour(this);
			base.DestroyComponent(_withObject);
		}

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			return StartCoroutine(_routine, null);
		}

		public Coroutine StartCoroutine(string _methodName)
		{
			return StartCoroutine(_methodName, null);
		}

		/// <summary>Starts the IEnumerator method of that name; StopCoroutine(name) stops it.</summary>
		public Coroutine StartCoroutine(string _methodName, object _value)
		{
			MethodInfo _method = Messages.FindForValue(GetType(), _methodName, _value, _value != null);
			if (_method == null || !typeof(IEnumerator).IsAssignableFrom(_method.ReturnType))
			{
				Debug.LogError("Coroutine '" + _methodName + "' couldn't be started!");
				return null;
			}
			object[] _args = _method.GetParameters().Length == 0 ? null : new object[] { _value };
			IEnumerator _routine = (IEnumerator)_method.Invoke(this, _args);
			return StartCoroutine(_routine, _methodName);
		}

		internal Coroutine StartCoroutine(IEnumerator _routine, string _methodName)
		{
			if (_routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (_destroyed || !_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine _coroutine = new Coroutine(this, _routine, _methodName);
			_coroutines.Add(_coroutine);
			EngineHost.AddCoroutine(_coroutine);
			_coroutine.Step();
			return _coroutine;
		}

		public void StopCoroutine(IEnumerator _routine)
		{
			foreach (Coroutine _coroutine in _coroutines.ToArray())
			{
				if (_coroutine._routine == _routine)
				{
					_coroutine.Stop();
				}
			}
		}

		public void StopCoroutine(Coroutine _routine)
		{
			if (_routine != null && _routine._owner == this)
			{
				_routine.Stop();
			}
		}

		/// <summary>Stops the coroutines that were started by this name.</summary>
		public void StopCoroutine(string _methodName)
		{
			foreach (Coroutine _coroutine in _coroutines.ToArray())
			{
				if (_coroutine._methodName == _methodName)
				{
					_coroutine.Stop();
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine _coroutine in _coroutines.ToArray())
			{
				_coroutine.Stop();
			}
		}

		public static void print(object _message)
		{
			Debug.Log(_message);
		}
	}
}
