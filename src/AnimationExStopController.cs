/*
 * When AnimationStop is called, sends a "Stop" message to each listed object that is active in the
 * hierarchy.
 */
using UnityEngine;

public class AnimationExStopController : MonoBehaviour {

	public GameObject[]	_stopAnimObject;
	
	void AnimationStop()
	{
		if (_stopAnimObject.Length > 0)
		{
			for(int i = 0; i < _stopAnimObject.Length; i++)
			{
				if(_stopAnimObject[i].activeInHierarchy == true)
				{
					_stopAnimObject[i].SendMessage("Stop");
				}
			}
		}
	}
}
