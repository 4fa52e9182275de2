/*
 * Relays animation events to another object. Each of the three handlers sends the message named in
 * its matching string field to _objectEventTrigger, and does nothing if that object is unset or
 * the name is empty.
 */
using UnityEngine;

public class AnimationEventTrigger : MonoBehaviour 
{
	public GameObject	_objectEventTrigger;
	public string		_onAnimEventFunc1;
	public string		_onAnimEventFunc2;
	public string		_onAnimEventFunc3;
	
	void OnAnimEvent()
	{
		if (_objectEventTrigger != null)
		{
			if (string.IsNullOrEmpty(_onAnimEventFunc1))
				return;
			
			// SendMessage requires a receiver by default, so Unity logs an error if no component
			// has this method.
			_objectEventTrigger.SendMessage(_onAnimEventFunc1);
		}
	}
	void OnAnimEvent2()
	{
		if (_objectEventTrigger != null)
		{
			if (string.IsNullOrEmpty(_onAnimEventFunc2))
				return;
			
			_objectEventTrigger.SendMessage(_onAnimEventFunc2);
		}
	}
	void OnAnimEvent3()
	{
		if (_objectEventTrigger != null)
		{
			if (string.IsNullOrEmpty(_onAnimEventFunc3))
				return;
			
			_objectEventTrigger.SendMessage(_onAnimEventFunc3);
		}
	}
}
