/*
 * Moves a battle character's local position for attack lunges, the return trip and repositioning,
 * using coroutines that ease along a 1 − cos curve over a quarter period. Its entry methods are
 * called by name through SendMessage; for example, BattleCharTurn sends AttackMove and
 * AttackReturnMove. _startPos is the home position that every move shares. Start or
 * SetBattleCharData captures it, MovePosition and MovePositionByDirect replace it, and the return
 * move eases back to it. Most entry points stop the running coroutines first, so a new move does
 * not fight an earlier one.
 */
using UnityEngine;
using System.Collections;

public class BattleCharMove : MonoBehaviour 
{
	private Vector3		_startPos;
	private Vector3		_targetPos;
	private Transform	_transform;
	private BattleCharData	_battleCharData;

	void Start()
	{
		_transform = this.gameObject.transform;
		_startPos = _transform.localPosition;
	}

	void OnDestory()
	{
		StopAllCoroutines();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void SetBattleCharData(BattleCharData _data) 
	{
		_battleCharData = _data;
		_transform = this.gameObject.transform;
		_startPos = _transform.localPosition;
	}

	void AttackMove(GameObject _target)
	{
		// 로컬 유닛이랑 투사체랑 같을 때
		if(this.gameObject == _target)
		{
			// When the target is this object, _targetPos equals home, so AttackReturnMoveProcess
			// later skips the return motion.
			_targetPos = _startPos;
		}
		else
		{
			StopAllCoroutines();

			SkillBasic	_skill;
			_skill = _battleCharData.GetSkill();
			if (_skill == null)
				return;
			if (_skill._subType != (int)SkillSubType.SST_MOVE)
				return;

			// Adds the world-space offset to the target onto the current local position. For
			// example, with target world (5,0), own world (1,0) and own local (−2,0), the result
			// is (2,0). z keeps the current depth.
			_targetPos = _target.transform.position - _transform.position + _transform.localPosition;
			_targetPos.z = _transform.localPosition.z;
			StartCoroutine("AttackMoveProcess");
		}
	}

	IEnumerator AttackMoveProcess()
	{
		float	_currentTime = 0.0f;
		float	_moveSec = _battleCharData.GetSkillDesignBasic()._cameraActionSec2;
		Vector3	_offset = GameUtil.GetStringByVector(_battleCharData.GetSkillDesignBasic()._actionOffset2);
		// The design offset is mirrored when the target lies to the left, so an offset of (30,0)
		// becomes (−30,0) and the lunge still stops short on the near side.
		if (_targetPos.x < _transform.localPosition.x) {
			_offset.x = -_offset.x;
			_targetPos += _offset;
		} else {
			_targetPos += _offset;
		}
		while(true)
		{
			_currentTime += Time.deltaTime;
			// The last frame snaps to the exact target, so the eased value never leaves a small
			// residual gap.
			if(_currentTime >= _moveSec)
			{
				_transform.localPosition = _targetPos;
				break;
			}
			// The factor 1 − cos(t/T·π/2) rises from 0 to 1, starting slowly and ending fast; at
			// half the duration it is about 0.293 of the way.
			_transform.localPosition =  _startPos - (_startPos - _targetPos) * (1.0f - Mathf.Cos(_currentTime / _moveSec * 1.5707964f));
			yield return null;
		}
	}
	
	void AttackReturnMove()
	{
		StopAllCoroutines();

		SkillBasic	_skill;
		_skill = _battleCharData.GetSkill();
		if (_skill == null)
			return;
		if (_skill._subType != (int)SkillSubType.SST_MOVE)
			return;

		StartCoroutine("AttackReturnMoveProcess");
	}

	IEnumerator AttackReturnMoveProcess()
	{
		// No return animation runs when the character never left home, but SetBoneIdle is still
		// sent below.
		if(_targetPos != _startPos)
		{
			this.gameObject.SendMessage ("SetBoneMove");
			this.gameObject.SendMessage ("CreateEffect", _battleCharData.GetSkillDesignBasic().GetActionEffect2ByTeam(_battleCharData.GetTeam()));

			float	_currentTime = 0.0f;
			float	_moveSec = _battleCharData.GetSkillDesignBasic()._cameraActionSec2;
			while(true)
			{
				_currentTime += Time.deltaTime;
				if(_currentTime >= _moveSec)
				{
					_transform.localPosition = _startPos;
					break;
				}
				_transform.localPosition =  _targetPos - (_targetPos - _startPos) * (1.0f - Mathf.Cos(_currentTime / _moveSec * 1.5707964f));
				yield return null;
			}
		}

		yield return null;
		this.gameObject.SendMessage ("SetBoneIdle");
	}

	void MovePositionByDirect(Vector3	_targetPos)
	{
		StopAllCoroutines();

		// Rebasing home here means a later AttackReturnMove comes back to this new spot.
		_startPos = _targetPos;
		_transform.localPosition = _targetPos;
		this.gameObject.SendMessage ("SetDepthZero");
	}

	void MovePosition(Vector3 _targetPos)
	{
		StopAllCoroutines();
		
		_startPos = _targetPos;
		// _startPos is already updated before the ease starts; MoveProcess eases from the current
		// position, not from the old home.
		StartCoroutine("MoveProcess", _targetPos);
	}

	IEnumerator MoveProcess(Vector3	_targetPos)
	{
		float	_sec = 0.2f;
		float	_currentTime = 0.0f;
		Vector3	_currentPos = _transform.localPosition;
		while(true)
		{
			_currentTime += Time.deltaTime;
			if(_currentTime >= _sec)
			{
				_transform.localPosition = _targetPos;
				break;
			}
			_transform.localPosition =  _currentPos - (_currentPos - _targetPos) * (1.0f - Mathf.Cos(_currentTime / _sec * 1.5707964f));
			yield return null;
		}

		// SetDepthZero is sent only after the 0.2 second ease has finished.
		this.gameObject.SendMessage ("SetDepthZero");
	}
}
