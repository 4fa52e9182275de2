/*
 * Runs one character's turn as a chain of coroutines. StartTurn chooses a plain pass, a cooldown
 * pass or the skill sequence _start → _move → _action. Each step sends messages for color, bone
 * animation, effects, sounds, movement and projectiles to sibling components on the same
 * GameObject, waiting design-defined seconds in between. Every path marks the action complete and
 * resets the union sequence on the owner data. _action also notifies the event trigger, then
 * returns the character home or sets it idle. _targetList is shared by all the steps, and its
 * first entry aims the movement and the projectile.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BattleCharTurn : MonoBehaviour 
{
	private List<BattleCharData>	_targetList;
	private BattleCharData			_ownerData;

	void OnDestory()
	{
		StopAllCoroutines();
	}

	void SetBattleCharData(BattleCharData _data) 
	{
		_ownerData = _data;
	}

	void StartTurn(List<BattleCharData> _list)
	{
		// Stopping first prevents a previous turn's chain from continuing into the new one.
		StopAllCoroutines();

		_targetList = _list;
		// Records whether the skill can be used this turn before the branch below reads the same
		// condition.
		_ownerData.SetCurrentTurnPossibleCoolTime(_ownerData.IsTurnSkillUse());
		if (BattlePlayLibrary.IsTurnPass(_ownerData))
		{
			StartCoroutine("_turnPass", _ownerData.GetSkill());
		}
		else if(_ownerData.IsTurnSkillUse())
		{
			StartCoroutine("_start", _ownerData.GetSkill());
		}
		else
		{
			StartCoroutine("_coolTimeTurnPass");
		}
	}

	IEnumerator _turnPass(SkillBasic	_skillBasic)
	{
		// Waits while a union attack delay is active, so the pass does not complete mid-union.
		while(_ownerData.IsUnionAttackDelay())
		{
			yield return null;
		}
		
		_ownerData.SetActionComplete(true);
		_ownerData.SetCurrentUnionSequence(0);
		// Completion is flagged before this wait, so other code sees the turn as done while the
		// pass pause still runs.
		yield return new WaitForSeconds(CharBalanceData.GetTurnPassSeconds());

	}

	IEnumerator _coolTimeTurnPass()
	{
		while(_ownerData.IsUnionAttackDelay())
		{
			yield return null;
		}
		
		// Cooldown effects are named by the base name plus the count. With base "cd" and count 2,
		// this destroys "cd2", creates "cd3", and PlusCoolTimeCount then raises the count to 3.
		if (!string.IsNullOrEmpty(_ownerData.GetSkillDesignBasic()._coolTimeEffect) && _ownerData.GetSkillDesignBasic()._coolTimeEffect != "none") 
		{
			if (_ownerData.GetCoolTimeCount() > 0) 
			{
				this.gameObject.SendMessage ("DestroyEffect", _ownerData.GetSkillDesignBasic()._coolTimeEffect+_ownerData.GetCoolTimeCount().ToString());
			}

			this.gameObject.SendMessage ("CreateEffect", _ownerData.GetSkillDesignBasic()._coolTimeEffect+(_ownerData.GetCoolTimeCount()+1).ToString());
		}
		yield return new WaitForSeconds(CharBalanceData.GetCoolTimeEffectSeconds());

		_ownerData.SetActionComplete(true);
		_ownerData.SetCurrentUnionSequence(0);
		_ownerData.PlusCoolTimeCount();
	}

	IEnumerator _start(SkillBasic	_skillBasic)
	{
		// When the skill fires, the current cooldown effect is removed and no new one is created.
		if (!string.IsNullOrEmpty(_ownerData.GetSkillDesignBasic()._coolTimeEffect) && _ownerData.GetSkillDesignBasic()._coolTimeEffect != "none") 
		{
			if (_ownerData.GetCoolTimeCount() > 0)
				this.gameObject.SendMessage ("DestroyEffect", _ownerData.GetSkillDesignBasic()._coolTimeEffect+_ownerData.GetCoolTimeCount().ToString());
		}

		this.gameObject.SendMessage("SetColor", new ColorData(_ownerData.GetSkillDesignBasic()._actionEffectColor1, _ownerData.GetSkillDesignBasic()._actionEffectColor1Sec
		                                                      , _ownerData.GetSkillDesignBasic()._actionEffectColor1InSec, _ownerData.GetSkillDesignBasic()._actionEffectColor1OutSec
		                                                      , false, false));
		this.gameObject.SendMessage ("SetBoneCast");
		this.gameObject.SendMessage ("CreateEffect", _ownerData.GetSkillDesignBasic().GetActionEffect1ByTeam(_ownerData.GetTeam()));
		this.gameObject.SendMessage ("PlaySoundEffect", _ownerData.GetSkillDesignBasic()._actionSound1);
		
		yield return null;
		
		// The cast phase lasts for the skill's first camera-action seconds before the move phase
		// starts.
		yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec1);

		// StartCoroutine runs _move up to its first wait, so its messages are sent before
		// InitCoolTime resets the cooldown.
		StartCoroutine("_move", _skillBasic);
		_ownerData.InitCoolTime();
	}

	IEnumerator _move(SkillBasic	_skillBasic)
	{
		this.gameObject.SendMessage("SetColor", new ColorData(_ownerData.GetSkillDesignBasic()._actionEffectColor2, _ownerData.GetSkillDesignBasic()._actionEffectColor2Sec
		                                                      , _ownerData.GetSkillDesignBasic()._actionEffectColor2InSec, _ownerData.GetSkillDesignBasic()._actionEffectColor2OutSec
		                                                      , false, false));
		this.gameObject.SendMessage ("SetBoneMove");
		this.gameObject.SendMessage ("CreateEffect", _ownerData.GetSkillDesignBasic().GetActionEffect2ByTeam(_ownerData.GetTeam()));
		this.gameObject.SendMessage ("PlaySoundEffect", _ownerData.GetSkillDesignBasic()._actionSound2);
		
		// Only skills of subtype SST_MOVE lunge the character itself toward the target.
		switch((SkillSubType)_skillBasic._subType)
		{
			case SkillSubType.SST_MOVE:
			{
				// This assumes _targetList has at least one entry; a destroyed target object is
				// skipped.
				GameObject	_target = _targetList[0].GetCharObject();
				if(_target)
				this.gameObject.SendMessage ("AttackMove", _target);
			}
			break;
		}
		
		// The projectile fires for either move type, and BattleCharProjectiles decides whether it
		// travels or appears on the target.
		switch((SkillSubType)_ownerData.GetSkillDesignBasic()._projectilesType)
		{
			case SkillSubType.SST_MOVE:
			case SkillSubType.SST_MOVE_NOT:
			{
				GameObject	_target = _targetList[0].GetCharObject();
				if(_target)
				this.gameObject.SendMessage("FireProjectiles", _target);
			}
			break;
		}
		
		yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec2);

		// After the move time, it waits again for any union attack delay before striking.
		while(_ownerData.IsUnionAttackDelay())
		{
			yield return null;
		}

		StartCoroutine("_action", _skillBasic);
	}

	IEnumerator _action(SkillBasic	_skillBasic)
	{
		this.gameObject.SendMessage("SetColor", new ColorData(_ownerData.GetSkillDesignBasic()._actionEffectColor3, _ownerData.GetSkillDesignBasic()._actionEffectColor3Sec
		                                                      , _ownerData.GetSkillDesignBasic()._actionEffectColor3InSec, _ownerData.GetSkillDesignBasic()._actionEffectColor3OutSec
		                                                      , false, false));
		
		this.gameObject.SendMessage ("SetBoneAction");
		this.gameObject.SendMessage ("CreateEffect", _ownerData.GetSkillDesignBasic().GetActionEffect3ByTeam(_ownerData.GetTeam()));
		
		if (BattlePlayManager.IsWorldBossUIBan (_ownerData.GetTeam ())) {
			BattleModeEffectManager.instance.SetEffect ();
		}

		// _intervalSeconds adds up the waits inside this phase, so the final wait is the rest of
		// _cameraActionSec3. For example, with attack 0.3, interval 0.2 and repeat 2, it spends
		// 0.9, leaving 0.6 of a 1.5 total.
		float	_intervalSeconds = 0.0f;
		if(_ownerData.GetSkillDesignBasic()._cameraActionSec3Attack > 0.0f)
		{
			_intervalSeconds += _ownerData.GetSkillDesignBasic()._cameraActionSec3Attack;
			yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec3Attack);
		}

		// Hits repeatCount + 1 times. If the owner dies, the remaining hits are skipped, but the
		// interval waits still run.
		for(int i=0; i< _skillBasic._repeatCount+1; ++i)
		{
			if(!_ownerData.IsDie())
			{
				this.gameObject.SendMessage ("PlaySoundEffect", _ownerData.GetSkillDesignBasic()._actionSound3);
				
				switch((SkillType)_skillBasic._type)
				{
					case SkillType.ST_ATTACK:
					case SkillType.ST_MISSILE:
					{
						if (BattlePlayLibrary.ProcessAttack (_ownerData, _targetList))
						{
							// A screen shake is requested only when ProcessAttack reports true and
							// an event trigger object exists.
							if(_ownerData.GetEventTriggerObject())
								_ownerData.GetEventTriggerObject().SendMessage("HorizontalShake");
						}
					}
					break;
					case SkillType.ST_BUFF:
					case SkillType.ST_DEBUFF:
					{
						BattlePlayLibrary.ProcessBuff(_ownerData, _targetList);
					}
					break;
				}
			}

			if(_ownerData.GetSkillDesignBasic()._repeatIntervalSec > 0.0f)
			{
				_intervalSeconds += _ownerData.GetSkillDesignBasic()._repeatIntervalSec;
				yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._repeatIntervalSec);
			}
		}
		
		// Completion is flagged before the remaining camera time, so turn flow can advance while
		// the animation finishes.
		_ownerData.SetCurrentUnionSequence(0);
		_ownerData.SetActionComplete(true);
		
		if(_ownerData.GetEventTriggerObject())
			_ownerData.GetEventTriggerObject().SendMessage("SetActionEndEvent", _ownerData);
		
		yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec3-_intervalSeconds);
		
		// A lunging skill returns through AttackReturnMove, which sets idle itself at the end; any
		// other skill goes idle directly.
		switch((SkillSubType)_skillBasic._subType)
		{
			case SkillSubType.SST_MOVE:
			{
				this.gameObject.SendMessage ("AttackReturnMove");
			}
			break;
			default:
			{
				this.gameObject.SendMessage ("SetBoneIdle");
			}
			break;
		}
	}
}
