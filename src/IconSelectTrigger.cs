using UnityEngine;

/// <summary>
/// An icon's tap (the character icons, the currency icon, the saved-deck icon): keeps the unique index and the event
/// trigger that its row gives it, and on a click sends OnSelectTrigger with that index to the trigger. An icon whose
/// collider its row switches off takes no tap.
/// </summary>
public class IconSelectTrigger : MonoBehaviour
{
	uint _uniqueIndex;
	GameObject _objectEventTrigger;
	bool _colliderEnabled = true;

	void SetUniqueIndex(uint _index)
	{
		_uniqueIndex = _index;
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void OnColliderEnabled(bool _enabled)
	{
		_colliderEnabled = _enabled;
	}

	public void OnClick()
	{
		if (_colliderEnabled == false || _objectEventTrigger == null)
		{
			return;
		}

		_objectEventTrigger.SendMessage("OnSelectTrigger", _uniqueIndex);
	}
}
