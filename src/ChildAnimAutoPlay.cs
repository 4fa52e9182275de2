/*
 * Each time the object is enabled, walks every descendant depth-first and restarts any legacy
 * Animation component with Stop then Play, so its clip begins again from the start.
 */
using UnityEngine;

public class ChildAnimAutoPlay : MonoBehaviour
{
	void OnEnable()											
	{ 
		ChildAnimationPlay(gameObject.transform); 
	}

	void ChildAnimationPlay(Transform _transform)
	{
		for( int i=0; i<_transform.childCount; ++i )
		{
			Transform childTrans = _transform.GetChild(i);
			if( childTrans == null )
				continue;

			if( childTrans.GetComponent<Animation>() != null )
			{
				childTrans.GetComponent<Animation>().Stop();
				childTrans.GetComponent<Animation>().Play();
			}

			ChildAnimationPlay(childTrans);
		}
	}
}
