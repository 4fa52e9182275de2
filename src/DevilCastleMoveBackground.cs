/*
 * Scrolls a background widget vertically by how far its height exceeds GameUtil.GetHeight. A
 * briefing move jumps to the fully shifted position and then eases back to zero along a cosine
 * curve, unless SetBriefingSkipPosition stops it first.
 */
using UnityEngine;

public class DevilCastleMoveBackground : MonoBehaviour {

	private Transform _transform;

	private	int	_bgHeight;

	private void Awake() {
		_transform = gameObject.transform;
		_bgHeight = GameUtil.GetSafeComponent<UIWidget>(gameObject).height;
	}

	private void Move(float _moveRate) {
		// The offset is negative and scales with the rate. For example, a height of 2000, a
		// GetHeight of 1280 and a rate of 1 give -720.
		float _movedValue = -((_bgHeight - GameUtil.GetHeight()) * _moveRate);

		_transform.localPosition = new Vector3(0.0f, _movedValue, 0.0f);
	}

	private void SetBriefingSkipPosition(float _pos)
	{
		// StopCoroutine by name only stops coroutines that were started by name, as
		// SetBriefingMove does.
		StopCoroutine ("ProcessBriefingMove");

		_transform.localPosition = new Vector3(0.0f, _pos, 0.0f);
	}

	private void SetBriefingMove(float _briefingMoveTime)
	{
		Move (1.0f);

		StartCoroutine ("ProcessBriefingMove", _briefingMoveTime);
	}

	private System.Collections.IEnumerator ProcessBriefingMove(float _briefingMoveTime)
	{
		float _processTime = 0.0f;
		float _startPos = _transform.localPosition.y;

		while (true) {
			_processTime += Time.deltaTime;

			if (_processTime >= _briefingMoveTime) {

				_transform.localPosition = Vector3.zero;

				break;
			} else {

				// Halfway through the time, y is cos(π/4) ≈ 0.707 of the start position.
				float _movePos = _startPos * Mathf.Cos (_processTime / _briefingMoveTime * Mathf.PI * 0.5f);

				_transform.localPosition = new Vector3(0.0f, _movePos, 0.0f);

				yield return null;
			}
		}
	}
}
