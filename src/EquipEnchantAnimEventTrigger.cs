/*
 * Forwards an animation event to a configured object by sending it the configured method name.
 */
using UnityEngine;

public class EquipEnchantAnimEventTrigger : MonoBehaviour 
{
	public GameObject _objectEventTrigger;
	public string _function;
	
	public void OnAnimationEvent()
	{
		_objectEventTrigger.SendMessage(_function);
	}
}
