/*
 * Forwards a select event by name to the object handed in through SetEventTrigger; with no target
 * or an empty name it does nothing.
 */
using UnityEngine;

public class RandomBoxViewerEventTrigger : MonoBehaviour
{
	GameObject		_objectEventTrigger			= null;

	public string	_eventSelect				= "OnSelectRandomBoxUse";

	void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger						= _object;
	}

	public void OnSelectTrigger( )
	{
		if( null == _objectEventTrigger )
		{
			return;
		}
		
		if( _eventSelect == string.Empty )
		{
			return;
		}
		
		_objectEventTrigger.SendMessage( _eventSelect );
	}
}
