/*
 * Drives the presentation of one battle turn as a chain of coroutines. StartTurn stores the
 * targets and launches StartTurnProcess. That coroutine shows the union cut-in if there is one,
 * activates the owner's character object, and branches into _turnPass, _coolTimeTurnPass or
 * _start. _start leads on to _move and then _action. Each of these stages steers the camera by
 * sending messages to this same GameObject and waits for durations read from the owner's skill
 * design data. The owner, union list and timings are read without null checks, so they must be set
 * before StartTurn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameTurnManager : MonoBehaviour
{
	public Camera  _mainCamera;
	public GameObject _objectWidgetSkill;
	public GameObject _objectWidgetUnion;
	public GameObject _objectBattleGridBlue;
	public GameObject _objectBattleGridRed;
	public GameObject _objectMapBlack;
	public GameObject _objectTeamEffect;

	/// <summary>
	/// Instantiated once in Awake and then only toggled. The single marker follows the owner, the
	/// union marker follows the first target, and the result marker follows the camera.
	/// </summary>
	private GameObject _objectFocus;
	private GameObject _objectFocusUnion;
	private GameObject _objectFocusResult;

	/// <summary>
	/// Targets of the current turn. StartTurn takes index 0 as _targetData, so the list must not be
	/// empty when a turn starts.
	/// </summary>
	private List<BattleCharData> _targetList;

	private BattleCharData _ownerData;
	private BattleCharData _targetData;

	/// <summary>
	/// Delay before each extra union member is activated in _unionAttack.
	/// </summary>
	private float _unionAttackSeconds;
	/// <summary>
	/// How long StartTurnProcess waits on the union cut-in before the owner acts.
	/// </summary>
	private float _unionCutSceneSeconds;
	/// <summary>
	/// Characters taking part in the turn. Index 0 gets the team effect refresh in
	/// CheckUnionAttackBubble, and a count above 1 means a union attack.
	/// </summary>
	private List<BattleCharData> _unionCharList;

	private CameraMode _cameraMode;
	/// <summary>
	/// Starts true. SetGameEnd clears it, and after that no stage moves the camera.
	/// </summary>
	private bool _cameraEvent = true;

	/// <summary>
	/// Loads the three focus prefabs and hides them, so only SetFocusEffect and SetFocusResult
	/// decide when one is visible.
	/// </summary>
	void Awake()
	{
		_objectFocus = ResourceManager.LoadBundleToGameObject(BundleType.Prefab,"Focus");
		_objectFocus.SetActive(false);
		_objectFocusUnion = ResourceManager.LoadBundleToGameObject(BundleType.Prefab,"FocusUnion");
		_objectFocusUnion.SetActive(false);
		_objectFocusResult = ResourceManager.LoadBundleToGameObject(BundleType.Prefab,"FocusResult");
		_objectFocusResult.SetActive(false);
	}

	void OnDestory()
	{
		StopAllCoroutines();
	}

	private void CloseBattleView()
	{
		StopAllCoroutines();
	}

	private void SetUnionAttackSeconds(float _seconds)
	{
		_unionAttackSeconds = _seconds;
	}

	private void SetUnionCutSceneSeconds(float _seconds)
	{
		_unionCutSceneSeconds = _seconds;
	}

	private void SetCameraMode(CameraMode _mode)
	{
		_cameraMode = _mode;
	}

	private void SetOwnerData(BattleCharData _battleCharData)
	{
		_ownerData = _battleCharData;
	}

	private void SetGameEnd()
	{
		_cameraEvent = false;
	}

	private void SetUnionCharList(List<BattleCharData> _list)
	{
		_unionCharList = _list;
	}

	/// <summary>
	/// Stops every coroutine of a previous turn, including union and stage coroutines, so two turn
	/// chains never run at once.
	/// </summary>
	private void StartTurn(List<BattleCharData> _list)
	{
		StopAllCoroutines();

		_targetList = _list;
		// Throws if _list is empty.
		_targetData = _targetList[0];

		StartCoroutine("StartTurnProcess");
	}

	private void NextPhase()
	{
		_objectFocus.SetActive(false);
		_objectFocusUnion.SetActive(false);
	}

	/// <summary>
	/// Hides both markers first so at most one is shown. A count of 0 or 1 places the single marker
	/// on the owner, and 2 or more places the union marker on the first target. StartTurnProcess
	/// passes 0 for passed or cooling turns, so even a union shows the single marker then.
	/// </summary>
	private void SetFocusEffect(int _unionCount)
	{
		_objectFocus.SetActive(false);
		_objectFocusUnion.SetActive(false);

		if (_unionCount <= 1)
		{
			_objectFocus.SetActive(true);

			Transform ownerTransform = _ownerData.GetCharObject().transform;
			_objectFocus.transform.position = new Vector3(ownerTransform.position.x, ownerTransform.position.y, 10.0f);
		}
		else
		{
			_objectFocusUnion.SetActive(true);

			Transform targetTransform = _targetData.GetCharObject().transform;
			_objectFocusUnion.transform.position = new Vector3(targetTransform.position.x, targetTransform.position.y, 10.0f);
		}
	}

	/// <summary>
	/// Does nothing while the owner or its character object is missing. Otherwise it swaps the turn
	/// markers for the result marker at the camera's x and y.
	/// </summary>
	private void SetFocusResult()
	{
		if (_ownerData == null || _ownerData.GetCharObject() == null)
		{
			return;
		}

		_objectFocus.SetActive(false);
		_objectFocusUnion.SetActive(false);

		_objectFocusResult.SetActive(true);
		Transform cameraTransform = _mainCamera.transform;
		_objectFocusResult.transform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, 10.0f);
	}

	/// <summary>
	/// Picks the grid from the first target's team. Attack, missile and debuff skills mark the
	/// targets as wounded, and buff skills mark them as beneficial. Other skill types, an empty
	/// list or a dead owner send nothing.
	/// </summary>
	private void SetTargetGridEffect(SkillBasic _skillBasic,float _seconds)
	{
		if (_targetList.Count == 0)
		{
			return;
		}

		if (!_ownerData.IsDie())
		{
			switch((SkillType)_skillBasic._type)
			{
				case SkillType.ST_ATTACK:
				case SkillType.ST_MISSILE:
				case SkillType.ST_DEBUFF:
					if (_targetList[0].GetTeam() == TeamType.TEAM_RED)
					{
						_objectBattleGridRed.SendMessage("SetGridTargetWoundedList",new BattleGridValue(_targetList,_seconds));
					}
					else
					{
						_objectBattleGridBlue.SendMessage("SetGridTargetWoundedList",new BattleGridValue(_targetList,_seconds));
					}
					break;
				case SkillType.ST_BUFF:
					if (_targetList[0].GetTeam() == TeamType.TEAM_BLUE)
					{
						_objectBattleGridBlue.SendMessage("SetGridTargetBeneficialList",new BattleGridValue(_targetList,_seconds));
					}
					else
					{
						_objectBattleGridRed.SendMessage("SetGridTargetBeneficialList",new BattleGridValue(_targetList,_seconds));
					}
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Resets the union bubbles only when two or more members take part. The team effect is
	/// refreshed for member 0 in every case, so the list needs at least one entry.
	/// </summary>
	private void CheckUnionAttackBubble()
	{
		if (_unionCharList.Count > 1)
		{
			_unionCharList[0].InitUnionCharsBubble();
		}
		_objectTeamEffect.SendMessage("SetEffectUpdateByBattleCharData",_unionCharList[0]);
	}

	private IEnumerator StartTurnProcess()
	{
		_objectMapBlack.SetActive(true);

		// Only a union waits for the cut-in. A single attacker goes straight to its activation.
		if (_unionCharList.Count > 1)
		{
			_objectWidgetUnion.SetActive(true);
			_objectWidgetUnion.SendMessage("SetUnionChar",_unionCharList);
			yield return new WaitForSeconds(_unionCutSceneSeconds);
		}

		{
			// Tells the owner's own team grid to stop targeting it, then activates the character
			// and hands it the target list.
			if (_ownerData.GetTeam() == TeamType.TEAM_BLUE)
			{
				_objectBattleGridBlue.SendMessage("SetGridTargetObjectStop",_ownerData);
			}
			else
			{
				_objectBattleGridRed.SendMessage("SetGridTargetObjectStop",_ownerData);
			}
			_ownerData.GetCharObject().SendMessage("ActiveObject");

			_ownerData.GetCharObject().SendMessage("StartTurn",_targetList);

			// There are three outcomes: a passed turn, a skill use, or a skill still cooling down.
			// Only a skill use can show the union marker.
			if (BattlePlayLibrary.IsTurnPass(_ownerData))
			{
				SetFocusEffect(0);
				StartCoroutine("_turnPass",_ownerData.GetSkill());
			}
			else
			{
				if (_ownerData.IsTurnSkillUse())
				{
					SetFocusEffect(_unionCharList.Count);
					StartCoroutine("_start",_ownerData.GetSkill());
				}
				else
				{
					SetFocusEffect(0);
					StartCoroutine("_coolTimeTurnPass",_ownerData.GetSkill());
				}
			}
		}

		// Started after the owner's branch, so the extra members run alongside it rather than
		// after it.
		if (_unionCharList.Count > 1)
		{
			StartCoroutine("_unionAttack");
		}
	}

	private IEnumerator _unionAttack()
	{
		if (_unionCharList.Count <= 1)
		{
			yield break;
		}

		// Member 0 is skipped. With three members and _unionAttackSeconds of 0.5, members 1 and 2
		// act 0.5 s and 1.0 s after the loop starts.
		for (int i=1; i<_unionCharList.Count; ++i)
		{
			BattleCharData _unionChar = _unionCharList[i];

			yield return new WaitForSeconds(_unionAttackSeconds);

			if (_unionChar.GetTeam() == TeamType.TEAM_BLUE)
			{
				_objectBattleGridBlue.SendMessage("SetGridTargetObjectStop",_unionChar);
			}
			else
			{
				_objectBattleGridRed.SendMessage("SetGridTargetObjectStop",_unionChar);
			}
			_unionChar.GetCharObject().SendMessage("ActiveObject");

			_unionChar.GetCharObject().SendMessage("StartTurn",_targetList);
		}
	}

	/// <summary>
	/// Follows the owner with the first camera offset only in basic mode. It shows the pass widget
	/// for the balance-defined time, then lifts the dark overlay and refreshes the bubble and team
	/// effect.
	/// </summary>
	private IEnumerator _turnPass(SkillBasic _skillBasic)
	{
		if (_cameraEvent && _cameraMode == CameraMode.CM_BASIC)
		{
			gameObject.SendMessage("SetTargetTransform",_ownerData.GetCharObject().transform);
			gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_ownerData.GetSkillDesignBasic()._cameraOffset1));
		}

		_objectWidgetSkill.SendMessage("CreateSkillPass",_ownerData);

		yield return new WaitForSeconds(CharBalanceData.GetTurnPassSeconds());

		_objectMapBlack.SetActive(false);
		_objectWidgetSkill.SendMessage("DestroySkillPass");

		CheckUnionAttackBubble();
	}

	/// <summary>
	/// Same flow as _turnPass, but it shows the cool time widget for the cool time effect duration.
	/// </summary>
	private IEnumerator _coolTimeTurnPass(SkillBasic _skillBasic)
	{
		if (_cameraEvent && _cameraMode == CameraMode.CM_BASIC)
		{
			gameObject.SendMessage("SetTargetTransform",_ownerData.GetCharObject().transform);
			gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_ownerData.GetSkillDesignBasic()._cameraOffset1));
		}

		_objectWidgetSkill.SendMessage("SetSkillCoolTime",_ownerData);

		yield return new WaitForSeconds(CharBalanceData.GetCoolTimeEffectSeconds());

		_objectMapBlack.SetActive(false);
		_objectWidgetSkill.SendMessage("DestroySkillUse");

		CheckUnionAttackBubble();
	}

	/// <summary>
	/// In extended-move mode, only bosses and skills with a cool time count above 0 get the
	/// close-up. Time slows to 0.8 and the camera zooms by 0.2. _isCameraReset then restores the
	/// zoom and the user's battle speed rate after _cameraActionSec1.
	/// </summary>
	private IEnumerator _start( SkillBasic _skillBasic)
	{
		bool _isCameraReset = false;
		if (_cameraEvent)
		{
			if (_cameraMode == CameraMode.CM_BASIC)
			{
				gameObject.SendMessage("SetTargetTransform",_ownerData.GetCharObject().transform);
				gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_ownerData.GetSkillDesignBasic()._cameraOffset1));
			}
			else if (_cameraMode == CameraMode.CM_EXTEND_MOVE)
			{
				if (_ownerData.GetChar()._type == (int)CharType.CT_BOSS || _skillBasic._coolTimeCount > 0)
				{
					Time.timeScale = 0.8f;

					gameObject.SendMessage("SetTargetTransform",_ownerData.GetCharObject().transform);
					gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_ownerData.GetSkillDesignBasic()._cameraOffset1));
					gameObject.SendMessage("MoveOrthographicSize",0.2f);
					_isCameraReset = true;
				}
			}
		}

		_objectWidgetSkill.SendMessage("CreateSkillUse",_skillBasic);

		yield return null;

		// WaitForSeconds runs on scaled time, so with timeScale 0.8 a _cameraActionSec1 of 1.0
		// lasts 1.25 s of real time.
		yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec1);

		if (_isCameraReset)
		{
			gameObject.SendMessage("SetTargetNull");
			gameObject.SendMessage("MoveOrthographicSizeUp");
			Time.timeScale = UserDataManager.UserBattleSetting.GetBattleSpeedRate();
		}

		// _move runs on its own after this coroutine ends, and the overlay is hidden as it starts.
		StartCoroutine("_move",_skillBasic);
		_objectMapBlack.SetActive(false);
	}

	/// <summary>
	/// _cameraTarget2 selects the camera subject: 2 follows the owner's projectile, 3 follows the
	/// first target, and any other value follows the owner.
	/// </summary>
	IEnumerator _move( SkillBasic _skillBasic)
	{
		if (_cameraEvent && _cameraMode == CameraMode.CM_BASIC)
		{
			if (_ownerData.GetSkillDesignBasic()._cameraTarget2 == 2)
			{
				gameObject.SendMessage("SetTargetTransform",_ownerData.GetProjectilesObject().transform);
				gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_ownerData.GetSkillDesignBasic()._cameraOffset2));
			}
			else if (_ownerData.GetSkillDesignBasic()._cameraTarget2 == 3)
			{
				gameObject.SendMessage("SetTargetTransform",_targetData.GetCharObject().transform);
				gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_targetData.GetSkillDesignBasic()._cameraOffset2));
			}
			else
			{
				gameObject.SendMessage("SetTargetTransform",_ownerData.GetCharObject().transform);
				gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_ownerData.GetSkillDesignBasic()._cameraOffset2));
			}
		}
		
		// The grid effect lasts the rest of the skill's turn after the first camera stage. With
		// turn seconds of 3.0 and _cameraActionSec1 of 1.0, the grid receives 2.0.
		SetTargetGridEffect(_skillBasic,_skillBasic.GetTurnSeconds() - _ownerData.GetSkillDesignBasic()._cameraActionSec1);
		yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec2);

		StartCoroutine("_action",_skillBasic);
	}

	/// <summary>
	/// _cameraTarget3 picks the subject as in _move. The method waits the attack delay and then the
	/// repeat intervals, summing them in _intervalSeconds. It removes the skill widget and waits
	/// out the rest of _cameraActionSec3.
	/// </summary>
	IEnumerator _action( SkillBasic _skillBasic)
	{
		if (_cameraEvent && _cameraMode == CameraMode.CM_BASIC)
		{
			if (_ownerData.GetSkillDesignBasic()._cameraTarget3 == 2)
			{
				gameObject.SendMessage("SetTargetTransform",_ownerData.GetProjectilesObject().transform);
				gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_targetData.GetSkillDesignBasic()._cameraOffset3));
			}
			else if (_ownerData.GetSkillDesignBasic()._cameraTarget3 == 3)
			{
				gameObject.SendMessage("SetTargetTransform",_targetData.GetCharObject().transform);
				gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_targetData.GetSkillDesignBasic()._cameraOffset3));
			}
			else
			{
				gameObject.SendMessage("SetTargetTransform",_ownerData.GetCharObject().transform);
				gameObject.SendMessage("SetOffset",GameUtil.GetStringByVector(_ownerData.GetSkillDesignBasic()._cameraOffset3));
			}
		}

		float _intervalSeconds = 0.0f;
		if (_ownerData.GetSkillDesignBasic()._cameraActionSec3Attack > 0.0f)
		{
			_intervalSeconds += _ownerData.GetSkillDesignBasic()._cameraActionSec3Attack;
			yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec3Attack);
		}

		// Runs _repeatCount + 1 times. With _repeatCount 2 and an interval of 0.2 it waits 0.6 s
		// in all, and an interval of 0 or less adds no wait.
		for (int i = 0; i < _skillBasic._repeatCount + 1; i++)
		{
			if (_ownerData.GetSkillDesignBasic()._repeatIntervalSec > 0.0f)
			{
				_intervalSeconds += _ownerData.GetSkillDesignBasic()._repeatIntervalSec;
				yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._repeatIntervalSec);
			}
		}

		_objectWidgetSkill.SendMessage("DestroySkillUse");

		CheckUnionAttackBubble();

		// With _cameraActionSec3 of 1.5, an attack delay of 0.3 and three 0.2 intervals, the
		// remaining wait is 1.5 - 0.9 = 0.6 s.
		yield return new WaitForSeconds(_ownerData.GetSkillDesignBasic()._cameraActionSec3 - _intervalSeconds);
	}
}
