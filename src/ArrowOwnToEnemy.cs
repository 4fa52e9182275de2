/*
 * Draws an arrow from an owner point to an enemy point. Once both points are set, it waits
 * _startSeconds, rotates toward the enemy, and grows over _movingSeconds with the chosen easing,
 * then shows the flicker object. Disabling the object hides the arrow and collapses its scale.
 */
using System.Collections;
using UnityEngine;

public class ArrowOwnToEnemy : MonoBehaviour 
{
	public GameObject		_objectFlicker;
	
	public EffectTimeType	_effectTimeType;
	
	public float			_startSeconds = 0.3f;
	public float			_movingSeconds = 0.3f;

	private Vector3			_ownerPosition = Vector3.zero;
	private Vector3			_enemyPosition = Vector3.zero;

	private float			_arrowLength = 444.0f;

	private void OnDisable()
	{
		_objectFlicker.SetActive(false);
		transform.localScale = Vector3.zero;
		StopAllCoroutines();
	}

	private void SetOwnerCamp(Vector3 _position)
	{
		_ownerPosition = _position;
		
		// Vector3.zero means a position is unset, so the arrow starts only once the other position
		// is non-zero.
		if (_enemyPosition != Vector3.zero)
			SetArrowPosition();
	}

	private void SetEnemyCamp(Vector3 _position)
	{
		_enemyPosition = _position;
		
		if (_ownerPosition != Vector3.zero)
			SetArrowPosition();
	}

	private void SetArrowPosition()
	{
		StopAllCoroutines();
		StartCoroutine("ScaleProcess");
	}
	
	private IEnumerator ScaleProcess()
	{
		Transform _transform = transform;
		_transform.localScale = Vector3.zero;

		yield return new WaitForSeconds(_startSeconds);

		_transform.localPosition = _ownerPosition;
		Vector3 _diffVector = _enemyPosition - _ownerPosition;
		
		_transform.rotation = Quaternion.identity;
		// Rotates about z by the angle of the owner-to-enemy vector. For leftward arrows, an extra
		// 180° turn about x mirrors the sprite vertically.
		_transform.Rotate(new Vector3(0.0f, 0.0f, Mathf.Rad2Deg * Mathf.Atan2(_diffVector.y, _diffVector.x)));

		if (_ownerPosition.x > _enemyPosition.x)
			_transform.Rotate(Vector3.right, 180.0f);
		
		float _currentTime = 0.0f;
		float _rate = 0.0f;
		// The x scale is the distance divided by _arrowLength; for example, points 222 units apart
		// give an x scale of 0.5.
		Vector3 _targetScale = new Vector3(Vector3.Distance(_ownerPosition,_enemyPosition) / _arrowLength, 1.0f, 1.0f);
		
		while (true)
		{
			_currentTime += Time.deltaTime;
			
			if (_currentTime > _movingSeconds)
			{
				_transform.localScale = _targetScale;
				_objectFlicker.SetActive(true);
				break;
			}

			switch (_effectTimeType)
			{
			case EffectTimeType.ETT_NORMAL:
				_rate = _currentTime / _movingSeconds;
				break;
			case EffectTimeType.ETT_SIN:
				_rate = Mathf.Sin(_currentTime / _movingSeconds * Mathf.PI * 0.5f);
				break;
			case EffectTimeType.ETT_COS:
				_rate = 1.0f - Mathf.Cos(_currentTime / _movingSeconds * Mathf.PI * 0.5f);
				break;
			}
			
			_transform.localScale = _targetScale * _rate;
			
			yield return null;
		}
	}
}
