/*
 * Reparents every transform in _objectChangeList to the given parent when SetChangeParent is
 * called.
 */
using UnityEngine;

public class ChildObjectParentChange : MonoBehaviour
{
	public Transform[] 			_objectChangeList;

	void SetChangeParent(Transform _parent) 
	{
		for( int i=0; i<_objectChangeList.Length; i++ )
			_objectChangeList[i].parent = _parent;
	}
}
