/*
 * Once per component lifetime, when the object first becomes enabled at positive world x, mirrors
 * each descendant's local x around its parent; the _change flag blocks any repeat.
 */
using UnityEngine;

public class ChildEffectAutoPos : MonoBehaviour
{
	bool _change = true;

	void OnEnable()											
	{ 
		if( _change == false )
			return;

		_change = false;
		if( gameObject.transform.position.x > 0.0f )
			ChildPositionRotate(gameObject.transform); 
	}

	void ChildPositionRotate(Transform _transform)
	{
		for( int i=0; i<_transform.childCount; ++i )
		{
			Transform childTrans = _transform.GetChild(i);
			if( childTrans == null )
				continue;

			Vector3 childPos = childTrans.localPosition;
			childPos.x = -childPos.x;

			childTrans.localPosition = childPos;
			ChildPositionRotate(childTrans);
		}
	}
}
