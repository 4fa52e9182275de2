/*
 * Keeps one projectile object per character and launches it at a target. SetProjectiles destroys
 * any previous projectile, detaches the new one to the scene root and passes it the battle data.
 * FireProjectiles does one of two things. For the SST_MOVE projectile type, it reactivates the
 * projectile and has it run its own AttackMove. Otherwise, it places the projectile on the target,
 * mirroring the offset by facing.
 */
using UnityEngine;

public class BattleCharProjectiles : MonoBehaviour 
{
	private GameObject		_objectProjectiles;
	private BattleCharData	_battleCharData;	
	private Vector3			_createOffset;

	void OnDisable()
	{
		_objectProjectiles = null;
	}

	void SetBattleCharData(BattleCharData _data) 
	{
		_battleCharData = _data;
		_createOffset = GameUtil.GetStringByVector(_battleCharData.GetSkillDesignBasic()._projectilesOffset);
	}

	void SetProjectiles(GameObject _object) 
	{
		if (_objectProjectiles) 
		{
			Destroy (_objectProjectiles);		
		}
		_objectProjectiles = _object;

		_objectProjectiles.transform.parent = null;
		_objectProjectiles.SendMessage ("SetBattleCharData", _battleCharData);
	}

	void FireProjectiles(GameObject _target) 
	{
		if(_objectProjectiles == null)
			return;

		// Deactivating first means the later SetActive(true) re-runs the projectile's OnEnable
		// handlers on every fire.
		_objectProjectiles.SetActive(false);

		if(_battleCharData.GetSkillDesignBasic()._projectilesType == (int)SkillSubType.SST_MOVE)
		{
			_objectProjectiles.SetActive(true);
			// The projectile receives this character as its owner before being told to move.
			_objectProjectiles.SendMessage("SetCharData", this.gameObject);
			_objectProjectiles.SendMessage("AttackMove", _target);
		}
		else
		{
			Transform		_targetTransform = _target.transform;
			Transform		_objectTransform = _objectProjectiles.transform;
			_objectTransform.localPosition = new Vector3(_targetTransform.position.x, _targetTransform.position.y, _objectTransform.localPosition.z);
			// A positive y rotation is treated as facing the other way, so the horizontal offset
			// is negated.
			if(_objectTransform.localRotation.eulerAngles.y > 0.0f)
				_objectTransform.localPosition += new Vector3(-_createOffset.x, _createOffset.y, 0.0f);
			else
				_objectTransform.localPosition += new Vector3(_createOffset.x, _createOffset.y, 0.0f);
			_objectProjectiles.SetActive(true);
		}
	}
}
