/*
 * Each time the object is enabled, scales it from 0.9 to 1 over 0.3 seconds with a sine ease-out.
 * It snaps to exactly 1 at the end and then calls GameUtil.ReverseZPosByTranform on the transform.
 */
using UnityEngine;
using System.Collections;

public class WindowOpenScaleEvent : MonoBehaviour
{
	void OnEnable()
	{
		StartCoroutine( "ShowWindowEvent" );
	}
	
	IEnumerator ShowWindowEvent()
	{
		float _seconds = 0.3f; // 초당 열림 & 초당 닫힘 .
		float _currentTime = 0.0f;
		
		Transform _transform = gameObject.transform;
		Vector3 _startScale = new Vector3( 0.9f, 0.9f, 0.9f );
		
		while(true)
		{
			_currentTime += Time.deltaTime;
			
			if(_currentTime >= _seconds)
			{
				_transform.localScale = Vector3.one;
				break;
			}
			
			// Progress is sin of the time fraction times π/2. For example, at 0.15 seconds
			// sin(π/4) ≈ 0.707, giving a scale of about 0.971.
			float _currentProgress = Mathf.Sin( ( (_currentTime / _seconds) * Mathf.PI ) / 2);
			
			_transform.localScale = _startScale + (Vector3.one - _startScale ) * _currentProgress;
			
			yield return null;
		}
		
		
		// For highlight effect.
		GameUtil.ReverseZPosByTranform( _transform );
	}
}
