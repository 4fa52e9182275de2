/*
 * Eases the object's scale from _normalizeScale up to _normalizeScale plus _scaleChangeSize, or
 * back down, over _scaleChangeTime seconds. Growing can start on enable when _automatically is
 * set; shrinking starts through StartScaleReverse and may deactivate the object at the end. Each
 * start stops any running coroutine, so only one direction runs at a time.
 */
using UnityEngine;
using System.Collections;

public class GameObjectScale : MonoBehaviour {
	public Vector3 _normalizeScale;
	public float _scaleChangeTime = 0.0f;
	public Vector3 _scaleChangeSize;
	public bool _automatically;

	#region scale change
	private void OnEnable()
	{
		if( _automatically )
		{
			StartScaleChange();
		}
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	
	private void OnDisable()
	{
		StopAllCoroutines();
	}	
	
	
	private void StartScaleChange()
	{
		StopAllCoroutines();
		StartCoroutine( "ScaleChange" );
	}
	
	
	private IEnumerator ScaleChange()
	{
		float _currentTime = 0.0f;
		// Growth is timed with real time since startup, so it keeps running when Time.timeScale is
		// zero; shrinking uses deltaTime and does pause.
		float _realTime = Time.realtimeSinceStartup;
		
		Transform _transform = gameObject.transform;
		_transform.localScale = _normalizeScale;
		
		while( true )
		{
			_currentTime += Time.realtimeSinceStartup - _realTime;
			
			// With a _scaleChangeTime of zero or below, the first frame jumps straight to the full
			// size.
			if( _currentTime >= _scaleChangeTime )
			{
				_transform.localScale = _normalizeScale + _scaleChangeSize;
				break;
			}
			
			// The 1 minus cosine curve starts slow and speeds up; at half the time the object has
			// gained about 29 percent of _scaleChangeSize.
			float _value = 1.0f - Mathf.Cos( ( _currentTime / _scaleChangeTime ) * Mathf.PI / 2.0f );
			_transform.localScale = _normalizeScale + ( _scaleChangeSize * _value );
			
			_realTime = Time.realtimeSinceStartup;
			yield return null;
		}
		
		_transform.localScale = _normalizeScale + _scaleChangeSize;
		// After growth reaches full size, the transform is passed to
		// GameUtil.ReverseZPosByTranform.
		GameUtil.ReverseZPosByTranform( _transform );
	}
	
	
	private void StartScaleReverse( bool _endInActive )
	{
		StopAllCoroutines();
		StartCoroutine( "ScaleReverse" , _endInActive );
	}
	
	
	private IEnumerator ScaleReverse( bool _endInActive )
	{
		float _currentTime = 0.0f;
		
		Transform _transform = gameObject.transform;
		_transform.localScale = _normalizeScale + _scaleChangeSize;
		
		while( true )
		{
			_currentTime += Time.deltaTime;
			
			if( _currentTime >= _scaleChangeTime )
			{
				_transform.localScale = _normalizeScale;
				break;
			}
			
			float _value = Mathf.Sin( ( _currentTime / _scaleChangeTime ) * Mathf.PI / 2.0f );
			// The sine curve removes the change quickly at first, then slowly; at half the time
			// about 71 percent of it is gone.
			_transform.localScale = _normalizeScale + _scaleChangeSize - _scaleChangeSize * _value;
			
			yield return null;
		}
		
		if( _endInActive )
		{
			gameObject.SetActive( false );
		}
	}
	#endregion
}
