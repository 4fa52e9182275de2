/*
 * Slides the object between two local positions with a cosine ease: SetShow snaps it to the hide
 * position, waits an optional delay, then eases it to the show position, and SetHide eases it from
 * the show position back to the hide position. Both entry points stop every running coroutine
 * first, so a show and a hide never drive the position together. With _onlyYPositionMove on, each
 * run copies the current local x into both targets, so x stays put while y and z move.
 */
using System.Collections;
using UnityEngine;

public class ObjectMoveShowAndHide : MonoBehaviour
{
	public Vector3 _showPosition;
	public Vector3 _hidePosition;
	public float _showSeconds;
	public float _hideSeconds;
	public bool _onlyYPositionMove = true;
	public bool _objectDisable = true;

	void SetShow(float _delaySeconds)
	{
		StopAllCoroutines();
		StartCoroutine("ShowProcess", _delaySeconds);
	}

	void SetDisable(bool _bDisable)
	{
		_objectDisable = _bDisable;
	}

	IEnumerator ShowProcess(float _delaySeconds)
	{
		Transform _transform = this.transform;
		if( _onlyYPositionMove )
		{
			_showPosition.x = _transform.localPosition.x;
			_hidePosition.x = _transform.localPosition.x;
		}

		_transform.localPosition = _hidePosition;
		if( _delaySeconds != 0f )
			yield return new WaitForSeconds( _delaySeconds );

		float _currentSeconds = 0f;
		while( true )
		{
			if( Time.timeScale > 0f )
				_currentSeconds += (Time.deltaTime / Time.timeScale);

			// This check comes before the division below, so a duration of 0 snaps straight to the
			// target.
			if( _currentSeconds >= _showSeconds )
			{
				_transform.localPosition = _showPosition;
				break;
			}
			// Progress is 1 - cos(t / duration · π/2), which starts slow and speeds up. Halfway
			// through the duration, 1 - cos(π/4) ≈ 0.29 of the distance is covered.
			_transform.localPosition = _hidePosition - (_hidePosition - _showPosition) * ( 1f - Mathf.Cos( _currentSeconds / _showSeconds * ( Mathf.PI / 2f )) );
			yield return null;
		}

		yield return null;

		GameUtil.ReverseZPosByTranform( _transform );
	}

	void SetHide()
	{
		StopAllCoroutines();
		StartCoroutine("HideProcess");
	}

	IEnumerator HideProcess()
	{
		Transform _transform = this.transform;
		if( _onlyYPositionMove )
		{
			_showPosition.x = _transform.localPosition.x;
			_hidePosition.x = _transform.localPosition.x;
		}

		float _currentSeconds = 0f;
		while( true )
		{
			if( Time.timeScale > 0f )
				_currentSeconds += (Time.deltaTime / Time.timeScale);

			if( _currentSeconds >= _hideSeconds )
			{
				_transform.localPosition = _hidePosition;
				break;
			}

			_transform.localPosition = _showPosition - (_showPosition - _hidePosition) * ( 1f - Mathf.Cos( _currentSeconds / _hideSeconds * ( Mathf.PI / 2f )) );
			yield return null;
		}

		// The object is deactivated only after the hide completes. SetDisable changes this flag.
		if( _objectDisable == true )
			this.gameObject.SetActive( false );
	}
}
