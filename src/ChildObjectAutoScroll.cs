/*
 * Scrolls the object's direct children leftward at _moveSpeed units per second, keeping them
 * _width apart and wrapping the shared offset back by one width each time it passes a full width.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildObjectAutoScroll : MonoBehaviour
{
	public float							_width;
	public float							_moveSpeed;

	List<Transform>							_childTransform = new List<Transform>();
	float									_currentPosition = 0.0f;

	void Start()
	{
		Transform parentTransform = transform;
		for( int i=0; i<parentTransform.childCount; ++i )
			_childTransform.Add(parentTransform.GetChild(i));

		// OnEnable runs before Start and has already started the loop with an empty child list, so
		// that loop is stopped here and one new loop runs with the collected children.
		StopAllCoroutines();
		StartCoroutine("Process");
	}

	void OnDestroy()			{ StopAllCoroutines(); }
	void OnEnable()				
	{
		StopAllCoroutines();
		StartCoroutine("Process");
	}

	IEnumerator Process()
	{
		while(true)
		{
			_currentPosition = _currentPosition - _moveSpeed * Time.deltaTime;
			if( Mathf.Abs(_currentPosition) >= _width )
			{
				// Example: width 100 and a position of -103 wrap to -3.
				float diff = Mathf.Abs(_currentPosition) - _width;
				_currentPosition = -diff;
			}

			int _count = 0;
			for( int i=0; i<_childTransform.Count; ++i )
			{
				Vector3 vec = _childTransform[i].localPosition;
				vec.x = _currentPosition + (_count++ * _width);
				_childTransform[i].localPosition = vec;
			}

			yield return null;
		}		
	}
}
