/*
 * Places, turns and flies a projectile for one attacking character. SetBattleCharData must come
 * first: it stores the character, reads the spawn offset, and sets depth and the team's facing
 * scale. SetCharData then places the projectile at the shooter plus that offset. AttackMove starts
 * a timed flight to the target that deactivates the object on arrival.
 */
using System.Collections;
using UnityEngine;

public class ProjectilesBasic : MonoBehaviour
{
	private Transform _transform;
	private BattleCharData _battleCharData;
	private Vector3 _createOffset;

	private void SetBattleCharData(BattleCharData _data)
	{
		_battleCharData = _data;

		_createOffset = GameUtil.GetStringByVector(_battleCharData.GetSkillDesignBasic()._projectilesOffset);

		_transform = gameObject.transform;
		// This z of -10 stays in place, since SetCharData and AttackMoveProcess both copy the
		// current z.
		_transform.localPosition = new Vector3(_transform.localPosition.x,_transform.localPosition.y,-10.0f);
		if (_battleCharData.GetTeam() == TeamType.TEAM_BLUE)
		{
			_transform.localScale = Vector3.one;
		}
		else
		{
			_transform.localScale = new Vector3(1.0f,1.0f,-1.0f);
		}
	}

	private void SetCharData(GameObject _objectChar)
	{
		_transform = gameObject.transform;

		// A shooter left of x 0 uses the offset as given; otherwise x is negated. For example,
		// offset (1,2,0) on a shooter at (3,0) spawns at (2,2).
		if (_objectChar.transform.position.x < 0.0f)
		{
			Vector3 _createPos = _objectChar.transform.position + _createOffset;
			_transform.localPosition = new Vector3(_createPos.x,_createPos.y,_transform.localPosition.z);
		}
		else
		{
			Vector3 _createPos = _objectChar.transform.position + new Vector3(-_createOffset.x,_createOffset.y,_createOffset.z);
			_transform.localPosition = new Vector3(_createPos.x,_createPos.y,_transform.localPosition.z);
		}
	}

	private void AttackMove(GameObject _target)
	{
		StopAllCoroutines();

		StartCoroutine("AttackMoveProcess", _target.transform.position );
	}

	private IEnumerator AttackMoveProcess(Vector3 _targetPos)
	{
		float _currentTime = 0.0f;

		Vector3 _targetOffset = GameUtil.GetStringByVector(_battleCharData.GetSkillDesignBasic()._actionOffset2);
		// The arrival offset is mirrored on x when the target lies left of the projectile.
		if (_targetPos.x < _transform.localPosition.x)
		{
			_targetOffset.x = -_targetOffset.x;
			_targetPos += _targetOffset;
		}
		else
		{
			_targetPos += _targetOffset;
		}

		Vector3 _startPos = _transform.localPosition;
		_targetPos.z = _transform.localPosition.z;

		// The flight lasts the second camera stage plus 0.1 s.
		float _seconds = _battleCharData.GetSkillDesignBasic()._cameraActionSec2 + 0.1f;

		SetAngle(_startPos,_targetPos);
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _seconds)
			{
				// Snaps to the exact target on the last frame, so no leftover from the final time
				// step remains.
				_transform.localPosition = _targetPos;
				break;
			}

			// Progress is 1 - cos(t/T * pi/2), so the flight starts slowly and speeds up. At half
			// the time it has covered about 29% of the way.
			_transform.localPosition = _startPos - (_startPos-_targetPos)*(1.0f-Mathf.Cos((_currentTime/_seconds) * Mathf.PI/2));
			yield return null;
		}

		gameObject.SetActive(false);
	}

	private void SetAngle(Vector3 _startPos,Vector3 _targetPos) 
	{
		// Angle of the line from start to target in degrees. A target straight to the right gives
		// atan2(0, negative) = 180, minus 180 = 0.
		float angle = Mathf.Atan2(_startPos.y - _targetPos.y, _startPos.x - _targetPos.x)  * Mathf.Rad2Deg - 180f;
		if (_battleCharData.GetTeam() == TeamType.TEAM_BLUE)
		{
			_transform.localRotation = Quaternion.Euler(_transform.eulerAngles.x, _transform.eulerAngles.y, angle);
		}
		else
		{
			_transform.localRotation = Quaternion.Euler(_transform.eulerAngles.x, _transform.eulerAngles.y, _transform.eulerAngles.y - angle);
		}
	}
}
