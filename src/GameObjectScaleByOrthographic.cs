/*
 * Each frame sets the object's x and y scale to the camera's orthographic size divided by a
 * reference size. The reference is multiplied once in Awake by the tk2d resolution ratio. With a
 * reference of 320, a ratio of 1 and a camera size of 640, the scale becomes 2, 2, 1.
 */
using UnityEngine;
using System.Collections;

public class GameObjectScaleByOrthographic : MonoBehaviour
{
	public Camera _mainCamera;
	public float _defaultOrthographic = 320.0f;

	private Transform _transform;

	private void Awake()
	{
		_defaultOrthographic *= GameUtil.GetTk2dResolutionRatio();
	}

	private void SetOrthographicToScale( float _orthographic )
	{
		if( _transform == null )
		{
			_transform = transform;
		}

		float _value = _orthographic / _defaultOrthographic;
		// The scale is written only when the computed value differs from the current x scale.
		if( _value != _transform.localScale.x )
		{
			_transform.localScale = new Vector3( _value , _value , 1.0f );
		}
	}

	private void OnEnable()
	{
		// Unity stops coroutines when the object is deactivated, so the loop is restarted on every
		// enable.
		StopAllCoroutines();
		StartCoroutine( "Process" );
	}

	private IEnumerator Process()
	{
		while( true )
		{
			SetOrthographicToScale( _mainCamera.orthographicSize );
			yield return null;
		}
	}
}
