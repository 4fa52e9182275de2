// Stands in for NGUI's EventDelegate (plain: keeps a target and a method name and calls it).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A call of a parameterless method, by name, on a MonoBehaviour. Button, toggle, input and slider
/// lists of these run when the widget fires. Serializable, as NGUI's: a copy of a prefab keeps its lists, their targets
/// pointing at the copy's own scripts.
/// </summary>
[System.Serializable]
public class EventDelegate
{
	private MonoBehaviour _target;
	private string _methodName;

	public EventDelegate(MonoBehaviour _target, string _methodName)
	{
		this._target = _target;
		this._methodName = _methodName;
	}

	public MonoBehaviour target { get { return _target; } }
	public string methodName { get { return _methodName; } }

	/// <summary>
	/// Calls the method, public or not, when the target is still alive and has it; returns
	/// whether it was called.
	/// </summary>
	public bool Execute()
	{
		if (_target == null || string.IsNullOrEmpty(_methodName))
		{
			return false;
		}

		MethodInfo _method = null;

		// Private methods of base classes are only found on their own type.
		for (System.Type _type = _target.GetType(); _type != null && _method == null; _type = _type.BaseType)
		{
			_method = _type.GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
		}

		if (_method == null)
		{
			Debug.LogWarning("EventDelegate: " + _target.GetType().Name + " has no method " + _methodName);
			return false;
		}

		_method.Invoke(_target, null);
		return true;
	}

	/// <summary>
	/// Runs every delegate of the list in order; a copy is walked so a callback may change the
	/// list.
	/// </summary>
	public static void Execute(List<EventDelegate> _list)
	{
		if (_list == null)
		{
			return;
		}

		EventDelegate[] _copy = _list.ToArray();

		for (int i = 0; i < _copy.Length; ++i)
		{
			if (_copy[i] != null)
			{
				_copy[i].Execute();
			}
		}
	}
}
