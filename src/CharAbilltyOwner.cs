/*
 * Activates the _objectOwner objects and deactivates the _objectOther objects for true, and the
 * reverse for false.
 */
using UnityEngine;

public class CharAbilltyOwner : MonoBehaviour {

	public GameObject[] _objectOwner;
	public GameObject[] _objectOther;

	void SetOwner(bool _owner)
	{
		for(int i=0; i<_objectOwner.Length; ++i)
		{
			_objectOwner[i].SetActive(_owner);
		}

		for(int i=0; i<_objectOther.Length; ++i)
		{
			_objectOther[i].SetActive(!_owner);
		}
	}
}
