/*
 * Pulses the assigned _transform's scale between _normalizeScale and _normalizeScale plus
 * _scaleChangeSize. Each phase lasts _scaleChangeTime seconds: it grows on a sine curve, snaps to
 * full size, shrinks on a cosine curve, then snaps back to normal. Enabling or disabling the
 * object resets the scale to normal, and _transform must be assigned because both handlers use it.
 */
using UnityEngine;
using System.Collections;

public class GameObjectRepeatScale : MonoBehaviour
{
	public Transform _transform;
	public Vector3 _normalizeScale;
	public float _scaleChangeTime = 0.0f;
	public Vector3 _scaleChangeSize;
	
	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	
	private void OnDisable()
	{
		StopAllCoroutines();
		_transform.localScale = _normalizeScale;
	}

	private void OnEnable()
	{
		// Enabling only resets the scale; the pulse runs only after StartRepeatScale.
		StopRepeatScale();
	}
	
	
	private void StartRepeatScale()
	{
		StopAllCoroutines();
		StartCoroutine( "ScaleRepeat" );
	}
	
	
	private void StopRepeatScale()
	{
		StopAllCoroutines();
		_transform.localScale = _normalizeScale;
	}
	
	
	private IEnumerator ScaleRepeat()
	{
		bool _reverse = false;
		float _currentTime = 0.0f;
		
		_transform.localScale = _normalizeScale;
		
		while( true )
		{
			_currentTime += Time.deltaTime;
			
			// Each time the phase time is reached, the direction flips, the scale snaps to that
			// phase's end value, and the timer restarts.
			if( _currentTime >= _scaleChangeTime )
			{
				_reverse = !_reverse;
				
				if( _reverse )
				{
					_transform.localScale = _normalizeScale + _scaleChangeSize;
				}
				else
				{
					_transform.localScale = _normalizeScale;
				}
				
				_currentTime = 0.0f;
			}
			else
			{
				if( _reverse == false )
				{
					// With _scaleChangeTime 1 and a size of 0.2, at 0.5 s the growing phase adds
					// 0.2 times sin(pi/4), about 0.14.
					float _value = Mathf.Sin( ( _currentTime / _scaleChangeTime ) * Mathf.PI / 2.0f );
					_transform.localScale = _normalizeScale + ( _scaleChangeSize * _value );
				}
				else
				{
					float _value = Mathf.Cos( ( _currentTime / _scaleChangeTime ) * Mathf.PI / 2.0f );
					_transform.localScale = _normalizeScale + ( _scaleChangeSize * _value );
				}
			}
			
			yield return null;
		}
	}
}
