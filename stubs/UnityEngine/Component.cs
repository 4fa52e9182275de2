// Part of the stand-in for Unity's engine API (UnityEngine.Component): a part of a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject == null ? null : _gameObject._transform; } }
		/// <summary>
		/// The tag setter passes any string on to GameObject.tag, which stores it unchecked. Unity
		/// instead throws a UnityException when the tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		internal override string GetName() { return _gameObject == null ? null : _gameObject.name; }
		internal override void SetName(string _value) { _gameObject.name = _value; }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type _type) { return _gameObject.GetComponent(_type); }
		public Component GetComponent(string _type) { return _gameObject.GetComponent(_type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public void GetComponents<T>(List<T> _result) { _gameObject.GetComponents(_result); }
		public Component[] GetComponents(Type _type) { return _gameObject.GetComponents(_type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool _includeInactive) { return _gameObject.GetComponentInChildren<T>(_includeInactive); }
		public Component GetComponentInChildren(Type _type) { return _gameObject.GetComponentInChildren(_type); }
		public Component GetComponentInChildren(Type _type, bool _includeInactive) { return _gameObject.GetComponentInChildren(_type, _includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool _includeInactive) { return _gameObject.GetComponentsInChildren<T>(_includeInactive); }
		public void GetComponentsInChildren<T>(bool _includeInactive, List<T> _result) { _gameObject.GetComponentsInChildren(_includeInactive, _result); }
		public void GetComponentsInChildren<T>(List<T> _result) { _gameObject.GetComponentsInChildren(_result); }
		public Component[] GetComponentsInChildren(Type _type) { return _gameObject.GetComponentsInChildren(_type); }
		public Component[] GetComponentsInChildren(Type _type, bool _includeInactive) { return _gameObject.GetComponentsInChildren(_type, _includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type _type) { return _gameObject.GetComponentInParent(_type); }
		public T[] GetComponentsInParent<T>() { return _gameObject.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool _includeInactive) { return _gameObject.GetComponentsInParent<T>(_includeInactive); }

		public bool CompareTag(string _tag) { return _gameObject.CompareTag(_tag); }
		public void SendMessage(string _methodName) { _gameObject.SendMessage(_methodName); }
		public void SendMessage(string _methodName, object _value) { _gameObject.SendMessage(_methodName, _value); }
		public void SendMessage(string _methodName, SendMessageOptions _options) { _gameObject.SendMessage(_methodName, _options); }
		public void SendMessage(string _methodName, object _value, SendMessageOptions _options) { _gameObject.SendMessage(_methodName, _value, _options); }
		public void BroadcastMessage(string _methodName) { _gameObject.BroadcastMessage(_methodName); }
		public void BroadcastMessage(string _methodName, object _parameter) { _gameObject.BroadcastMessage(_methodName, _parameter); }
		public void BroadcastMessage(string _methodName, SendMessageOptions _options) { _gameObject.BroadcastMessage(_methodName, _options); }
		public void BroadcastMessage(string _methodName, object _parameter, SendMessageOptions _options) { _gameObject.BroadcastMessage(_methodName, _parameter, _options); }
		public void SendMessageUpwards(string _methodName) { _gameObject.SendMessageUpwards(_methodName); }
		public void SendMessageUpwards(string _methodName, object _value) { _gameObject.SendMessageUpwards(_methodName, _value); }
		public void SendMessageUpwards(string _methodName, SendMessageOptions _options) { _gameObject.SendMessageUpwards(_methodName, _options); }
		public void SendMessageUpwards(string _methodName, object _value, SendMessageOptions _options) { _gameObject.SendMessageUpwards(_methodName, _value, _options); }

		/// <summary>Destroying a component removes it from its object; a Transform goes only with its object.</summary>
		internal override void DestroyNow()
		{
			if (_destroyed)
			{
				return;
			}
			if (this is Transform)
			{
				Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
				return;
			}
			DestroyComponent(false);
		}

		/// <summary>Sends OnDisable (unless the whole object is going) and OnDestroy, and forgets the component.</summary>
		internal virtual void DestroyComponent(bool _withObject)
		{
			_destroyed = true;
			if (!_withObject && _gameObject != null)
			{
				_gameObject.RemoveComponent(this);
			}
		}
	}
}
