/*
 * Relays battle-ready phase commands, received by name through Unity's SendMessage, to the two
 * team grid objects, to each character's GameObject and to the game manager object. Awake caches
 * both teams' play data from BattlePlayManager, and the phase handlers walk those cached lists to
 * switch per-character displays (health, order number, cost, selection markers) on or off.
 * Handlers named for owner or enemy pick the blue or red grid by asking BattlePlayManager which
 * team is which, while the blue and red handlers address one grid directly. The deck-in handlers
 * first place every listed slot on the grid, then raise set-code events to the game manager, then
 * show the formation. The blue grid is sent to without checks almost everywhere, while the red
 * grid is null-checked in broadcasts but not in the paths that pick it directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleReadyExtendFieldControll : MonoBehaviour
{
	/// <summary>
	/// Receives touch-cancel, target-line, release and set-code events; no handler checks it for
	/// null before sending.
	/// </summary>
	public GameObject _objectGameManager;
	/// <summary>
	/// May be unassigned: the setting-mode branch of OnPressBattleCharTarget checks only the blue
	/// grid, and the broadcasts below skip red when it is null.
	/// </summary>
	public GameObject _objectRedTeamGrid;
	/// <summary>
	/// Sent to without null checks in nearly every handler, so it must be assigned before any of
	/// them run.
	/// </summary>
	public GameObject _objectBlueTeamGrid;
	/// <summary>
	/// Set only in Awake, so it keeps pointing at the object BattlePlayManager returned then; the
	/// display loops skip a null value, but the deck-in handlers call GetSetCodeByGridIndex on it
	/// without a check.
	/// </summary>
	private BattlePlayData _redTeamPlayData;
	private BattlePlayData _blueTeamPlayData;

	/// <summary>
	/// Awake runs before any message reaches this component, so both caches are filled before the
	/// first handler uses them.
	/// </summary>
	private void Awake()
	{
		_blueTeamPlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);
		_redTeamPlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
	}

	/// <summary>
	/// Puts every living character of both teams into ready-phase display: the health bar is
	/// hidden, the order number is shown at scale 1, the selecting and disabled markers are shown,
	/// and then InactiveObject is sent, after which both grids show their formation.
	/// </summary>
	private void SetBattleReadyStart()
	{
		if (_blueTeamPlayData != null)
		{
			List<BattleCharData> battleCharDataList = _blueTeamPlayData.GetBattleCharDataList();
			for (int i = 0; i < battleCharDataList.Count; i++)
			{
				// A slot counts only when it has character data, a spawned object and is alive;
				// all three checks are repeated in each per-team loop below.
				if (battleCharDataList[i].GetChar() == null)
				{
					continue;
				}
				if (battleCharDataList[i].GetCharObject() == null)
				{
					continue;
				}
				// Dead characters are left with whatever display they already had.
				if (battleCharDataList[i].IsDie())
				{
					continue;
				}
				battleCharDataList[i].GetCharObject().SendMessage("SetHealthHide");
				battleCharDataList[i].GetCharObject().SendMessage("SetSequenceShow");
				battleCharDataList[i].GetCharObject().SendMessage("SetSequenceScale", 1f);
				battleCharDataList[i].GetCharObject().SendMessage("SetSelectingShow");
				battleCharDataList[i].GetCharObject().SendMessage("SetCharDisabledShow");
				battleCharDataList[i].GetCharObject().SendMessage("InactiveObject");
			}
		}
		// The red loop is an exact copy of the blue one, so a change to the ready-phase display
		// must be made in both.
		if (_redTeamPlayData != null)
		{
			List<BattleCharData> redCharDataList = _redTeamPlayData.GetBattleCharDataList();
			for (int k = 0; k < redCharDataList.Count; k++)
			{
				if (redCharDataList[k].GetChar() == null)
				{
					continue;
				}
				if (redCharDataList[k].GetCharObject() == null)
				{
					continue;
				}
				if (redCharDataList[k].IsDie())
				{
					continue;
				}
				redCharDataList[k].GetCharObject().SendMessage("SetHealthHide");
				redCharDataList[k].GetCharObject().SendMessage("SetSequenceShow");
				redCharDataList[k].GetCharObject().SendMessage("SetSequenceScale", 1f);
				redCharDataList[k].GetCharObject().SendMessage("SetSelectingShow");
				redCharDataList[k].GetCharObject().SendMessage("SetCharDisabledShow");
				redCharDataList[k].GetCharObject().SendMessage("InactiveObject");
			}
		}
		// The red grid is optional here, but the blue grid is not.
		_objectBlueTeamGrid.SendMessage("OnDeckGridFormationShow");
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDeckGridFormationShow");
		}
	}

	/// <summary>
	/// Duel-mode setup touches only the blue team and has no death check, so dead blue characters
	/// are reset too; it hides the cost and selection markers and ends by hiding the formation
	/// instead of showing it.
	/// </summary>
	private void SetDuelModeMainGridInit()
	{
		if (_blueTeamPlayData != null)
		{
			List<BattleCharData> battleCharDataList = _blueTeamPlayData.GetBattleCharDataList();
			for (int i = 0; i < battleCharDataList.Count; i++)
			{
				if (battleCharDataList[i].GetChar() == null)
				{
					continue;
				}
				if (battleCharDataList[i].GetCharObject() == null)
				{
					continue;
				}
				battleCharDataList[i].GetCharObject().SendMessage("SetHealthHide");
				battleCharDataList[i].GetCharObject().SendMessage("SetSequenceShow");
				battleCharDataList[i].GetCharObject().SendMessage("SetSequenceScale", 1f);
				battleCharDataList[i].GetCharObject().SendMessage("SetCostHide");
				battleCharDataList[i].GetCharObject().SendMessage("SetSelectingHide");
			}
		}
		_objectBlueTeamGrid.SendMessage("OnDeckGridFormationHide");
	}

	/// <summary>
	/// Leaves the ready phase and undoes SetBattleReadyStart for living characters of both teams:
	/// health comes back filled to max, the order, selecting, cost and disabled markers are hidden,
	/// and both grids hide their formation.
	/// </summary>
	private void SetBattleReadyEnd()
	{
		// Sent before any display change, so the game manager gets the cancel while the
		// ready-phase display is still up.
		OnTouchCancel();
		if (_blueTeamPlayData != null)
		{
			List<BattleCharData> battleCharDataList = _blueTeamPlayData.GetBattleCharDataList();
			for (int i = 0; i < battleCharDataList.Count; i++)
			{
				if (battleCharDataList[i].GetChar() == null)
				{
					continue;
				}
				if (battleCharDataList[i].GetCharObject() == null)
				{
					continue;
				}
				if (battleCharDataList[i].IsDie())
				{
					continue;
				}
				battleCharDataList[i].GetCharObject().SendMessage("SetHealthShow");
				battleCharDataList[i].GetCharObject().SendMessage("SetMaxHealth");
				battleCharDataList[i].GetCharObject().SendMessage("SetSequenceHide");
				battleCharDataList[i].GetCharObject().SendMessage("SetSelectingHide");
				battleCharDataList[i].GetCharObject().SendMessage("SetCostHide");
				battleCharDataList[i].GetCharObject().SendMessage("SetCharDisabledHide");
				battleCharDataList[i].GetCharObject().SendMessage("InactiveObject");
			}
		}
		if (_redTeamPlayData != null)
		{
			List<BattleCharData> redCharDataList = _redTeamPlayData.GetBattleCharDataList();
			for (int j = 0; j < redCharDataList.Count; j++)
			{
				if (redCharDataList[j].GetChar() == null)
				{
					continue;
				}
				if (redCharDataList[j].GetCharObject() == null)
				{
					continue;
				}
				if (redCharDataList[j].IsDie())
				{
					continue;
				}
				redCharDataList[j].GetCharObject().SendMessage("SetHealthShow");
				redCharDataList[j].GetCharObject().SendMessage("SetMaxHealth");
				redCharDataList[j].GetCharObject().SendMessage("SetSequenceHide");
				redCharDataList[j].GetCharObject().SendMessage("SetSelectingHide");
				redCharDataList[j].GetCharObject().SendMessage("SetCostHide");
				redCharDataList[j].GetCharObject().SendMessage("SetCharDisabledHide");
				redCharDataList[j].GetCharObject().SendMessage("InactiveObject");
			}
		}
		_objectBlueTeamGrid.SendMessage("OnDeckGridFormationHide");
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDeckGridFormationHide");
		}
	}

	/// <summary>
	/// Passes the state unchanged to each grid; this component keeps no state of its own.
	/// </summary>
	private void SetBattleReadyStateToTeamGrid(BattleReadyState _state)
	{
		_objectBlueTeamGrid.SendMessage("ChangeBattleReadyState", _state);
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("ChangeBattleReadyState", _state);
		}
	}

	private void OnTouchCancel()
	{
		_objectGameManager.SendMessage("OnTouchCancel");
	}

	/// <summary>
	/// Resolves the character behind a touch: a dragged character takes priority, otherwise the
	/// grid index selects from the touched team's list. For example, index 3 in a list of 5 returns
	/// element 3, while index -1 or 5 returns null.
	/// </summary>
	private BattleCharData GetBattleCharData(GameGridTouchData _touchData)
	{
		if (_touchData.GetBattleDragCharData() != null)
		{
			return _touchData.GetBattleDragCharData();
		}
		List<BattleCharData> teamBattleCharList = BattlePlayManager.GetTeamBattleCharList(_touchData.GetTeam());
		if (teamBattleCharList == null)
		{
			return null;
		}
		if (_touchData.GetGridIndex() < 0 || _touchData.GetGridIndex() >= teamBattleCharList.Count)
		{
			return null;
		}
		return teamBattleCharList[_touchData.GetGridIndex()];
	}

	/// <summary>
	/// Previews the targets of the touched character's skill: it checks the character, works out
	/// which grid indices the skill reaches, makes those slots flicker on the right grid, fades in
	/// the black overlay and hands the first target to the game manager. OnReleaseBattleCharTarget
	/// undoes it.
	/// </summary>
	private void OnPressBattleCharTarget(GameGridTouchData _touchData)
	{
		BattleCharData battleCharData = GetBattleCharData(_touchData);
		if (battleCharData == null)
		{
			return;
		}
		if (battleCharData.GetChar() == null)
		{
			return;
		}
		if (battleCharData.IsDie())
		{
			return;
		}
		// Setting modes only need the blue grid, while a real battle needs both grids because
		// targets may be on either side.
		if (BattlePlayManager.IsDuelBattleSettingMode() || BattlePlayManager.IsGuildDeckSetting() || BattlePlayManager.IsTerritorialDefenceAllocate() || BattlePlayManager.IsTerritorialDefenceRelocate() || BattlePlayManager.IsNewStarDuelSettingMode())
		{
			if (_objectBlueTeamGrid == null)
			{
				return;
			}
		}
		else if (_objectRedTeamGrid == null || _objectBlueTeamGrid == null)
		{
			return;
		}
		// Target indices come from both full team lists; a null result aborts before any display
		// change.
		List<int> uITargetListUtil = BattlePlayLibrary.GetUITargetListUtil(battleCharData, BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_BLUE), BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_RED));
		if (uITargetListUtil == null)
		{
			return;
		}
		SkillBasic skill = battleCharData.GetSkill();
		if (skill == null)
		{
			return;
		}
		// In setting modes only buffs cast by a blue character make anything flicker, on the blue
		// grid; attack, missile and debuff skills and red buffs show no flicker there.
		if (BattlePlayManager.IsDuelBattleSettingMode() || BattlePlayManager.IsGuildDeckSetting() || BattlePlayManager.IsTerritorialDefenceAllocate() || BattlePlayManager.IsTerritorialDefenceRelocate() || BattlePlayManager.IsNewStarDuelSettingMode())
		{
			SkillType type = (SkillType)skill._type;
			switch (type)
			{
			case SkillType.ST_ATTACK:
			case SkillType.ST_MISSILE:
			case SkillType.ST_DEBUFF:
				break;
			case SkillType.ST_BUFF:
				if (battleCharData.GetTeam() == TeamType.TEAM_BLUE)
				{
					_objectBlueTeamGrid.SendMessage("ShowOwnerTargetFlicker", uITargetListUtil);
				}
				break;
			}
		}
		else
		{
			// In battle, attack, missile and debuff skills flicker on the caster's opposing grid,
			// and buffs flicker on the caster's own grid. Any other skill type matches no case and
			// shows no flicker.
			switch ((SkillType)skill._type)
			{
			case SkillType.ST_ATTACK:
			case SkillType.ST_MISSILE:
			case SkillType.ST_DEBUFF:
				if (battleCharData.GetTeam() == TeamType.TEAM_BLUE)
				{
					_objectRedTeamGrid.SendMessage("ShowEnemyTargetFlicker", uITargetListUtil);
				}
				else
				{
					_objectBlueTeamGrid.SendMessage("ShowEnemyTargetFlicker", uITargetListUtil);
				}
				break;
			case SkillType.ST_BUFF:
				if (battleCharData.GetTeam() == TeamType.TEAM_BLUE)
				{
					_objectBlueTeamGrid.SendMessage("ShowOwnerTargetFlicker", uITargetListUtil);
				}
				else
				{
					_objectRedTeamGrid.SendMessage("ShowOwnerTargetFlicker", uITargetListUtil);
				}
				break;
			}
		}
		// The fade runs whenever the method gets this far, even if no grid flickered or the target
		// list is empty.
		base.gameObject.SendMessage("SetBlackFadeIn");
		// Only the first target index feeds the target line. For example, targets {2, 4} draw a
		// line to slot 2, and an empty list sends nothing.
		if (uITargetListUtil.Count > 0)
		{
			_objectGameManager.SendMessage("SetTouchTargetData", new GameGridTouchTargetLineData(_touchData, uITargetListUtil[0]));
		}
	}

	/// <summary>
	/// Clears the target preview on both grids, tells the game manager to release the target and
	/// fades the overlay out; a missing blue grid returns before any of this, including the
	/// release.
	/// </summary>
	private void OnReleaseBattleCharTarget()
	{
		if (_objectBlueTeamGrid == null)
		{
			return;
		}
		_objectBlueTeamGrid.SendMessage("HideTargetFlicker");
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("HideTargetFlicker");
		}
		_objectGameManager.SendMessage("OnReleaseTarget");
		base.gameObject.SendMessage("SetBlackFadeOut");
	}

	/// <summary>
	/// The same touch data goes unchanged to the blue grid and, when assigned, the red grid; the
	/// three drag handlers below follow the same pattern.
	/// </summary>
	private void OnDragCharChangeSelectingEvent(GameGridTouchData _touchData)
	{
		_objectBlueTeamGrid.SendMessage("OnDragCharChangeSelectingEvent", _touchData);
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDragCharChangeSelectingEvent", _touchData);
		}
	}

	private void OnDragCharChangeSelectingEventDragTarget(GameGridTouchData _touchData)
	{
		_objectBlueTeamGrid.SendMessage("OnDragCharChangeSelectingEventDragTarget", _touchData);
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDragCharChangeSelectingEventDragTarget", _touchData);
		}
	}

	private void OnDragCharChangeSelectingEventEnd()
	{
		_objectBlueTeamGrid.SendMessage("OnDragCharChangeSelectingEventEnd");
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDragCharChangeSelectingEventEnd");
		}
	}

	private void OnDragCharChangeSelectingEventDragTargetEnd()
	{
		_objectBlueTeamGrid.SendMessage("OnDragCharChangeSelectingEventDragTargetEnd");
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDragCharChangeSelectingEventDragTargetEnd");
		}
	}

	/// <summary>
	/// Sequence-selecting drags are broadcast to both grids in the same way as the change-selecting
	/// drags above.
	/// </summary>
	private void OnDragCharSequenceSelectingEvent(GameGridTouchData _touchData)
	{
		_objectBlueTeamGrid.SendMessage("OnDragCharSequenceSelectingEvent", _touchData);
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDragCharSequenceSelectingEvent", _touchData);
		}
	}

	private void OnDragCharSequenceSelectingEventEnd()
	{
		_objectBlueTeamGrid.SendMessage("OnDragCharSequenceSelectingEventEnd");
		if (_objectRedTeamGrid != null)
		{
			_objectRedTeamGrid.SendMessage("OnDragCharSequenceSelectingEventEnd");
		}
	}

	/// <summary>
	/// Position swaps go only to the owner's grid, chosen by BattlePlayManager.GetOwnerTeam.
	/// </summary>
	private void OnChangeDeckCharPosition(GameGridChangeCharData _gridChangeCharData)
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnChangeDeckCharPosition", _gridChangeCharData);
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnChangeDeckCharPosition", _gridChangeCharData);
		}
	}

	/// <summary>
	/// Removes a slot from the owner's grid; in arena mode the arena UI is redrawn with its current
	/// state so it reflects the change at once.
	/// </summary>
	private void OnOwnerCharDeckOut(int _gridIndex)
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckOut", _gridIndex);
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnOwnerCharDeckOut", _gridIndex);
		}
		if (BattlePlayManager.IsArena())
		{
			ArenaBattleManager.instance.UpdateUI(ArenaBattleManager.instance.GetState(), true, true);
		}
	}

	/// <summary>
	/// Sends the same grid message as the owner path; only the target grid differs, picked with
	/// GetEnemyTeam, and there is no arena refresh.
	/// </summary>
	private void OnEnemyCharDeckOut(int _gridIndex)
	{
		if (BattlePlayManager.GetEnemyTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckOut", _gridIndex);
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnOwnerCharDeckOut", _gridIndex);
		}
	}

	/// <summary>
	/// Addresses the blue grid directly with no ownership lookup; the red variant below does the
	/// same without a null check.
	/// </summary>
	private void OnBlueCharDeckOut(int _gridIndex)
	{
		_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckOut", _gridIndex);
	}

	private void OnRedCharDeckOut(int _gridIndex)
	{
		_objectRedTeamGrid.SendMessage("OnOwnerCharDeckOut", _gridIndex);
	}

	/// <summary>
	/// Places one slot on the owner's grid, then raises a set-code event with the code that team's
	/// play data reports for that index, and refreshes the arena UI in arena mode.
	/// </summary>
	private void OnOwnerCharDeckIn(int _gridIndex)
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckIn", _gridIndex);
			_objectGameManager.SendMessage("SetOwnerSetCodeEvent", _blueTeamPlayData.GetSetCodeByGridIndex(_gridIndex));
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnOwnerCharDeckIn", _gridIndex);
			_objectGameManager.SendMessage("SetOwnerSetCodeEvent", _redTeamPlayData.GetSetCodeByGridIndex(_gridIndex));
		}
		if (BattlePlayManager.IsArena())
		{
			ArenaBattleManager.instance.UpdateUI(ArenaBattleManager.instance.GetState(), true, true);
		}
	}

	/// <summary>
	/// Places every filled slot of the owner team, then may raise a set-code event per filled slot,
	/// then shows the owner's formation. Both passes count a slot only when it has character data
	/// and a spawned object.
	/// </summary>
	private void OnOwnerCharDeckInByFull()
	{
		int gridIndex = 0;
		List<BattleCharData> ownerBattleCharList = BattlePlayManager.GetOwnerBattleCharList();
		for (gridIndex = 0; gridIndex < ownerBattleCharList.Count; gridIndex++)
		{
			if (ownerBattleCharList[gridIndex].GetChar() != null && ownerBattleCharList[gridIndex].GetCharObject() != null)
			{
				if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
				{
					_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckIn", gridIndex);
				}
				else
				{
					_objectRedTeamGrid.SendMessage("OnOwnerCharDeckIn", gridIndex);
				}
			}
		}
		// Set-code events are sent only after every slot has been placed by the first loop.
		if (!BattlePlayManager.IsDuelBattleSettingMode() || !BattlePlayManager.IsTerritorialDefenceRelocate() || !BattlePlayManager.IsTerritorialDefenceAllocate() || !BattlePlayManager.IsGuildDeckSetting() || BattlePlayManager.IsNewStarDuelSettingMode())
		{
			gridIndex = 0;
			for (; gridIndex < ownerBattleCharList.Count; gridIndex++)
			{
				if (ownerBattleCharList[gridIndex].GetChar() != null && ownerBattleCharList[gridIndex].GetCharObject() != null)
				{
					if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
					{
						_objectGameManager.SendMessage("SetOwnerSetCodeEvent", _blueTeamPlayData.GetSetCodeByGridIndex(gridIndex));
					}
					else
					{
						_objectGameManager.SendMessage("SetOwnerSetCodeEvent", _redTeamPlayData.GetSetCodeByGridIndex(gridIndex));
					}
				}
			}
		}
		OnDeckGridFormationShow(BattlePlayManager.GetOwnerTeam());
	}

	/// <summary>
	/// Turn-based enemy deck-in: every entry's position is placed, but only entries flagged
	/// _isNewBatch raise a set-code event. For example, entries at positions 0 and 2 where only 2
	/// is new place both slots and send one event, for slot 2.
	/// </summary>
	private void OnEnemyCharDeckInByTurn(List<SimpleBattleData> _enemyTurnDeckList)
	{
		int i = 0;
		int count = _enemyTurnDeckList.Count;
		for (i = 0; i < count; i++)
		{
			if (BattlePlayManager.GetEnemyTeam() == TeamType.TEAM_BLUE)
			{
				_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckIn", _enemyTurnDeckList[i]._position);
			}
			else
			{
				_objectRedTeamGrid.SendMessage("OnOwnerCharDeckIn", _enemyTurnDeckList[i]._position);
			}
		}
		for (i = 0; i < count; i++)
		{
			if (_enemyTurnDeckList[i]._isNewBatch)
			{
				if (BattlePlayManager.GetEnemyTeam() == TeamType.TEAM_BLUE)
				{
					_objectGameManager.SendMessage("SetEnemySetCodeEvent", _blueTeamPlayData.GetSetCodeByGridIndex(_enemyTurnDeckList[i]._position));
				}
				else
				{
					_objectGameManager.SendMessage("SetEnemySetCodeEvent", _redTeamPlayData.GetSetCodeByGridIndex(_enemyTurnDeckList[i]._position));
				}
			}
		}
		OnDeckGridFormationShow(BattlePlayManager.GetEnemyTeam());
	}

	/// <summary>
	/// Wave-based enemy deck-in places every entry that has character data, dead ones included, and
	/// marks dead characters that have an object with SetBattleReadyDie. Set-code events go out for
	/// every entry with character data, whether alive or dead.
	/// </summary>
	private void OnEnemyCharDeckInByWave(List<BattleCharData> _enemyBattleCharDataList)
	{
		for (int i = 0; i < _enemyBattleCharDataList.Count; i++)
		{
			if (_enemyBattleCharDataList[i].GetChar() != null)
			{
				if (BattlePlayManager.GetEnemyTeam() == TeamType.TEAM_BLUE)
				{
					_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckIn", _enemyBattleCharDataList[i].GetGridIndex());
				}
				else
				{
					_objectRedTeamGrid.SendMessage("OnOwnerCharDeckIn", _enemyBattleCharDataList[i].GetGridIndex());
				}
				if (_enemyBattleCharDataList[i].IsDie() && _enemyBattleCharDataList[i].GetCharObject() != null)
				{
					_enemyBattleCharDataList[i].GetCharObject().SendMessage("SetBattleReadyDie");
				}
			}
		}
		for (int j = 0; j < _enemyBattleCharDataList.Count; j++)
		{
			if (_enemyBattleCharDataList[j].GetChar() != null)
			{
				if (BattlePlayManager.GetEnemyTeam() == TeamType.TEAM_BLUE)
				{
					_objectGameManager.SendMessage("SetEnemySetCodeEvent", _blueTeamPlayData.GetSetCodeByGridIndex(_enemyBattleCharDataList[j].GetGridIndex()));
				}
				else
				{
					_objectGameManager.SendMessage("SetEnemySetCodeEvent", _redTeamPlayData.GetSetCodeByGridIndex(_enemyBattleCharDataList[j].GetGridIndex()));
				}
			}
		}
		OnDeckGridFormationShow(BattlePlayManager.GetEnemyTeam());
	}

	/// <summary>
	/// Works like the enemy turn version, but the grid is fixed to blue and the event names its
	/// team through CharSetCodeEventData instead of using an owner or enemy message.
	/// </summary>
	private void OnBlueCharDeckInByTurn(List<SimpleBattleData> _turnDeckList)
	{
		int i = 0;
		int count = _turnDeckList.Count;
		for (i = 0; i < count; i++)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckIn", _turnDeckList[i]._position);
		}
		for (i = 0; i < count; i++)
		{
			if (_turnDeckList[i]._isNewBatch)
			{
				_objectGameManager.SendMessage("SetCharSetCodeEvent", new CharSetCodeEventData(_blueTeamPlayData.GetSetCodeByGridIndex(_turnDeckList[i]._position), TeamType.TEAM_BLUE));
			}
		}
		OnDeckGridFormationShow(TeamType.TEAM_BLUE);
	}

	/// <summary>
	/// Red counterpart of OnBlueCharDeckInByTurn; it reads set codes from the red play data and
	/// sends to the red grid without a null check.
	/// </summary>
	private void OnRedCharDeckInByTurn(List<SimpleBattleData> _turnDeckList)
	{
		int i = 0;
		int count = _turnDeckList.Count;
		for (i = 0; i < count; i++)
		{
			_objectRedTeamGrid.SendMessage("OnOwnerCharDeckIn", _turnDeckList[i]._position);
		}
		for (i = 0; i < count; i++)
		{
			if (_turnDeckList[i]._isNewBatch)
			{
				_objectGameManager.SendMessage("SetCharSetCodeEvent", new CharSetCodeEventData(_redTeamPlayData.GetSetCodeByGridIndex(_turnDeckList[i]._position), TeamType.TEAM_RED));
			}
		}
		OnDeckGridFormationShow(TeamType.TEAM_RED);
	}

	/// <summary>
	/// Shows the cost on each owner slot that has both data and an object; OnOwnerCostHide below is
	/// its exact inverse.
	/// </summary>
	private void OnOwnerCostShow()
	{
		List<BattleCharData> ownerBattleCharList = BattlePlayManager.GetOwnerBattleCharList();
		for (int i = 0; i < ownerBattleCharList.Count; i++)
		{
			if (ownerBattleCharList[i].GetChar() != null && ownerBattleCharList[i].GetCharObject() != null)
			{
				ownerBattleCharList[i].GetCharObject().SendMessage("SetCostShow");
			}
		}
	}

	private void OnOwnerCostHide()
	{
		List<BattleCharData> ownerBattleCharList = BattlePlayManager.GetOwnerBattleCharList();
		for (int i = 0; i < ownerBattleCharList.Count; i++)
		{
			if (ownerBattleCharList[i].GetChar() != null && ownerBattleCharList[i].GetCharObject() != null)
			{
				ownerBattleCharList[i].GetCharObject().SendMessage("SetCostHide");
			}
		}
	}

	/// <summary>
	/// The flag is forwarded unchanged; how the grid reads it is its own concern.
	/// </summary>
	private void OnOwnerDeckSelecting(bool _isAllShow)
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnGridCharSelectShow", _isAllShow);
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnGridCharSelectShow", _isAllShow);
		}
	}

	private void OnOwnerDeckUnSelecting()
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnGridCharSelectHide");
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnGridCharSelectHide");
		}
	}

	private void OnOwnerFriendSelecting()
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnGridFriendSelectShow");
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnGridFriendSelectShow");
		}
	}

	private void OnOwnerFriendUnSelecting()
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnGridFriendSelectHide");
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnGridFriendSelectHide");
		}
	}

	private void OnOwnerCharSequenceStateShow()
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerCharSequenceStateShow");
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnOwnerCharSequenceStateShow");
		}
	}

	private void OnOwnerCharSequenceStateHide()
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerCharSequenceStateHide");
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnOwnerCharSequenceStateHide");
		}
	}

	/// <summary>
	/// Plays the automatic order-number effect on every owner character that has a spawned object,
	/// alive or dead.
	/// </summary>
	private void OnOwnerAutoSequenceEff()
	{
		List<BattleCharData> ownerBattleCharList = BattlePlayManager.GetOwnerBattleCharList();
		for (int i = 0; i < ownerBattleCharList.Count; i++)
		{
			if (ownerBattleCharList[i].GetChar() != null && ownerBattleCharList[i].GetCharObject() != null)
			{
				ownerBattleCharList[i].GetCharObject().SendMessage("AutoSequenceNumberEffPlay");
			}
		}
	}

	/// <summary>
	/// Shows the set effect on the owner's grid and fades the overlay in; OnOwnerDeckSetEffectHide
	/// reverses both.
	/// </summary>
	private void OnOwnerDeckSetEffectShow(int _setCode)
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerDeckSetEffectShow", _setCode);
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnOwnerDeckSetEffectShow", _setCode);
		}
		base.gameObject.SendMessage("SetBlackFadeIn");
	}

	private void OnOwnerDeckSetEffectHide()
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerDeckSetEffectHide");
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnOwnerDeckSetEffectHide");
		}
		base.gameObject.SendMessage("SetBlackFadeOut");
	}

	/// <summary>
	/// The enemy grid is taken as the opposite color of GetOwnerTeam rather than from GetEnemyTeam,
	/// and it uses the same grid message as the owner effect.
	/// </summary>
	private void OnEnemyDeckSetEffectShow(int _setCode)
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			_objectRedTeamGrid.SendMessage("OnOwnerDeckSetEffectShow", _setCode);
		}
		else
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerDeckSetEffectShow", _setCode);
		}
		base.gameObject.SendMessage("SetBlackFadeIn");
	}

	/// <summary>
	/// The hide path checks the red grid for null, but the show path above does not.
	/// </summary>
	private void OnEnemyDeckSetEffectHide()
	{
		if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
		{
			if (_objectRedTeamGrid != null)
			{
				_objectRedTeamGrid.SendMessage("OnOwnerDeckSetEffectHide");
			}
		}
		else
		{
			_objectBlueTeamGrid.SendMessage("OnOwnerDeckSetEffectHide");
		}
		base.gameObject.SendMessage("SetBlackFadeOut");
	}

	/// <summary>
	/// Any team value other than blue is sent to the red grid.
	/// </summary>
	private void OnDeckGridFormationShow(TeamType _team)
	{
		if (_team == TeamType.TEAM_BLUE)
		{
			_objectBlueTeamGrid.SendMessage("OnDeckGridFormationShow");
		}
		else
		{
			_objectRedTeamGrid.SendMessage("OnDeckGridFormationShow");
		}
	}

	/// <summary>
	/// Sends the arena turn-end lock to every slot of the given team that has data and an object;
	/// any value other than blue selects red, and missing play data for that team does nothing.
	/// </summary>
	private void OnArenaTurnEndLock(TeamType _team)
	{
		if (_team == TeamType.TEAM_BLUE)
		{
			if (_blueTeamPlayData != null)
			{
				List<BattleCharData> battleCharDataList = _blueTeamPlayData.GetBattleCharDataList();
				for (int i = 0; i < battleCharDataList.Count; i++)
				{
					if (battleCharDataList[i].GetChar() != null && battleCharDataList[i].GetCharObject() != null)
					{
						battleCharDataList[i].GetCharObject().SendMessage("SetArenaTurnEndLock");
					}
				}
			}
			return;
		}
		if (_redTeamPlayData == null)
		{
			return;
		}
		List<BattleCharData> redCharDataList = _redTeamPlayData.GetBattleCharDataList();
		for (int j = 0; j < redCharDataList.Count; j++)
		{
			if (redCharDataList[j].GetChar() != null && redCharDataList[j].GetCharObject() != null)
			{
				redCharDataList[j].GetCharObject().SendMessage("SetArenaTurnEndLock");
			}
		}
	}

	/// <summary>
	/// Places one slot on the blue grid with no set-code event and no formation refresh, unlike the
	/// turn and wave versions.
	/// </summary>
	private void OnBlueCharDeckInByPosition(int _position)
	{
		_objectBlueTeamGrid.SendMessage("OnOwnerCharDeckIn", _position);
	}

	private void OnRedCharDeckInByPosition(int _position)
	{
		_objectRedTeamGrid.SendMessage("OnOwnerCharDeckIn", _position);
	}
}
