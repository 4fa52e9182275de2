/*
 * Moves the object again and again from its Awake-time local position toward that position plus
 * _moveTargetPos, easing out along a quarter sine. Once _time passes _duration it snaps back to
 * the start. Enabling restarts the cycle from the origin, and disabling stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFocusEffect : MonoBehaviour
{
	public Vector3						_moveTargetPos					= default(Vector3);			// 이동할 object 의 모든 위치의 변화량
	public float 						_duration						= 0.0f;						// 한 사이클 시간

	private Transform					_trans								= null;						// 자신의 transform

	private Vector3						_originPos						= default(Vector3);			// 자신의 local position 최초 위치




	void Awake()
	{
		_trans = transform;
		_originPos = _trans.localPosition;
	}

	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine("FocusProcess");
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}

	private IEnumerator FocusProcess()
	{
		float _time	= 0.0f;
		Vector3 _targetPos = _originPos + _moveTargetPos;

		_trans.localPosition = _originPos;

		while(true)
		{
			if(_time > _duration)
			{
				_time	= 0.0f;
				_targetPos = _originPos + _moveTargetPos;
				_trans.localPosition = _originPos;
			}

			_time += Time.deltaTime;

			// This equals origin + _moveTargetPos × sin(t/_duration × π/2). At a quarter of
			// _duration the offset is about 0.38 of _moveTargetPos, and at the end it is the full
			// offset.
			_trans.localPosition = _originPos - 
									((_originPos - _targetPos) * Mathf.Sin((_time / _duration) * Mathf.PI / 2));

			yield return 0;
		}
	}
}
