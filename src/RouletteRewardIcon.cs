/*
 * Stores an index and a target object, both set by message, and on click sends SelectRewardIcon
 * with that index to the target.
 */
using UnityEngine;

public class RouletteRewardIcon : MonoBehaviour 
{
	private int _uniqueIndex = 0;
	private GameObject _objectEventTrigger = null;

	private void SetUniqueIndex(int _uindex)
	{
		_uniqueIndex = _uindex;
	}

	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	public void OnClickRewardIcon()
	{
		_objectEventTrigger.SendMessage("SelectRewardIcon",_uniqueIndex);
	}
}
