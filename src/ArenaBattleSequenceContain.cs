/*
 * Shows each team's placement order as a row of numbered slots during arena steps ARS_STEP1 to
 * ARS_STEP6. Awake creates battleMemberCount slots per team: blue slots step right from
 * _blueStartPos and red slots step left from _redStartPos. Odd steps belong to red and even steps
 * to blue. For each team, a fixed index and a last sequence number record the slots and numbers
 * already committed. SetSequenceList advances them only on non-async updates, and SetStartSequence
 * rebuilds them from observer data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBattleSequenceContain : MonoBehaviour
{
	public Vector3 _blueStartPos = Vector3.zero;
	public Vector3 _redStartPos = Vector3.zero;
	public float _gapWidth;

	private List<GameObject> _blueSequenceItemList = new List<GameObject>();
	private List<GameObject> _redSequenceItemList = new List<GameObject>();

	/// <summary>
	/// Number of a team's slots committed by earlier turns. The current turn edits slots from this
	/// index onward.
	/// </summary>
	private int _blueFixedIndex;
	private int _redFixedIndex;

	/// <summary>
	/// Number of placement numbers a team has already committed. The next placed slot shows this
	/// value plus one.
	/// </summary>
	private int _blueLastSequence;
	private int _redLastSequence;

	private ArenaBattleModeBasicList _arenaBattleModeBasicList;

	private void Awake()
	{
		if (BattlePlayManager.IsArena())
		{
			_arenaBattleModeBasicList = ArenaBattleInfoData.GetArenaBattleModeBasicList();

			if (_arenaBattleModeBasicList == null)
			{
				return;
			}

			int battleMemberCount = _arenaBattleModeBasicList._battleMemberCount;

			GameObject itemObject = null;
			for (int i = 0; i < battleMemberCount; ++i)
			{
				itemObject = GameObject.Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaBattleSequenceItem", typeof(GameObject)) as GameObject
													 , Vector3.zero
													 , Quaternion.identity) as GameObject;
				Transform tr = itemObject.transform;
				tr.parent = transform;
				tr.localPosition = new Vector3(_blueStartPos.x + (_gapWidth * i), _blueStartPos.y, _blueStartPos.z);
				tr.localScale = Vector3.one;
				_blueSequenceItemList.Add(itemObject);

				itemObject = GameObject.Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaBattleSequenceItem", typeof(GameObject)) as GameObject
													 , Vector3.zero
													 , Quaternion.identity) as GameObject;
				tr = itemObject.transform;
				tr.parent = transform;
				// The gap is negated so that red slots run leftwards from their start.
				tr.localPosition = new Vector3(_redStartPos.x + (-_gapWidth * i), _redStartPos.y, _redStartPos.z);
				tr.localScale = Vector3.one;
				_redSequenceItemList.Add(itemObject);
			}
		}
	}

	void StartTurn()
	{
		if (ArenaBattleManager.instance == null)
		{
			return;
		}

		ArenaBattleUIUpdateInfo updateInfo = ArenaBattleManager.instance.GetUIUpdateInfo();
		if (updateInfo == null)
		{
			return;
		}

		if (updateInfo._arenaRoomState < ArenaRoomState.ARS_STEP1 || updateInfo._arenaRoomState > ArenaRoomState.ARS_STEP6)
		{
			return;
		}

		// A turn's opening update is always treated as async, so it focuses this turn's slots
		// without committing them.
		SetSequenceList(updateInfo, true);
	}

	void UpdateBattleSequence()
	{
		if (ArenaBattleManager.instance == null)
		{
			return;
		}

		ArenaBattleUIUpdateInfo updateInfo = ArenaBattleManager.instance.GetUIUpdateInfo();
		if (updateInfo == null)
		{
			return;
		}

		if (updateInfo._arenaRoomState < ArenaRoomState.ARS_STEP1 || updateInfo._arenaRoomState > ArenaRoomState.ARS_STEP6)
		{
			return;
		}

		SetSequenceList(updateInfo, updateInfo._isAsync);
	}

	private void SetSequenceList(ArenaBattleUIUpdateInfo _updateInfo, bool _isAsync)
	{
		int maxItemCount = 0;
		int startSequence = 0;
		int lastIndex = 0;

		switch (_updateInfo._arenaRoomState)
		{
			case ArenaRoomState.ARS_STEP1:
			case ArenaRoomState.ARS_STEP3:
			case ArenaRoomState.ARS_STEP5:
				{
					// Example for red at ARS_STEP3, with possible counts of 1 for step 1 and 2 for
					// step 3, after one slot was committed with number 1. The fixed index is 1,
					// the last sequence is 1 and there is 1 new character, so maxItemCount is 3.
					// Slot 1 shows 2 and slot 2 shows the empty value. Once committed, the fixed
					// index becomes 3 and the last sequence 2.
					startSequence = _redLastSequence;
					lastIndex = _redFixedIndex + _updateInfo._newDeckCharCount;
					maxItemCount = GetPossibleCountByState(_updateInfo._arenaRoomState, TeamType.TEAM_RED);

					for (int i = _redFixedIndex; i < maxItemCount; ++i)
					{
						_redSequenceItemList[i].SendMessage("SetFocus", _isAsync);
						if (i < lastIndex)
						{
							_redSequenceItemList[i].SendMessage("SetData", startSequence + 1);
							startSequence += 1;
						}
						else
						{
							// Unfilled slots get -1 while async and the GameUtil.ParseInt(0) value
							// once committed.
							_redSequenceItemList[i].SendMessage("SetData", _isAsync == false ? GameUtil.ParseInt(0) : -1);
						}
					}

					// Only a non-async update commits, so repeated async updates in the same turn
					// redraw the same slots from the same starting number.
					if (_isAsync == false)
					{
						_redFixedIndex = maxItemCount;
						_redLastSequence += _updateInfo._newDeckCharCount;
					}
				}
				break;

			case ArenaRoomState.ARS_STEP2:
			case ArenaRoomState.ARS_STEP4:
			case ArenaRoomState.ARS_STEP6:
				{
					startSequence = _blueLastSequence;
					lastIndex = _blueFixedIndex + _updateInfo._newDeckCharCount;
					maxItemCount = GetPossibleCountByState(_updateInfo._arenaRoomState, TeamType.TEAM_BLUE);

					for (int i = _blueFixedIndex; i < maxItemCount; ++i)
					{
						_blueSequenceItemList[i].SendMessage("SetFocus", _isAsync);
						if (i < lastIndex)
						{
							_blueSequenceItemList[i].SendMessage("SetData", startSequence + 1);
							startSequence += 1;
						}
						else
						{
							_blueSequenceItemList[i].SendMessage("SetData", _isAsync == false ? GameUtil.ParseInt(0) : -1);
						}
					}

					if (_isAsync == false)
					{
						_blueFixedIndex = maxItemCount;
						_blueLastSequence += _updateInfo._newDeckCharCount;
					}
				}
				break;
		}
	}


	void SetStartSequence()
	{
		if (ArenaBattleManager.instance == null)
		{
			return;
		}

		ArenaRoomState arenaRoomState = ArenaBattleManager.instance.GetState();
		if (arenaRoomState < ArenaRoomState.ARS_STEP2 || arenaRoomState > ArenaRoomState.ARS_STEP6)
		{
			return;
		}

		// Restores committed state for a room already past its first step. It assumes each team's
		// fixed characters fill that team's first slots in order.
		_redLastSequence = ArenaObserverManager.RedUserInfo.FixedCharCount;
		_blueLastSequence = ArenaObserverManager.BlueUserInfo.FixedCharCount;
		// The slots committed before the current step are the ones allowed up to and including the
		// previous step.
		_redFixedIndex = GetPossibleCountByState(arenaRoomState - 1, TeamType.TEAM_RED);
		_blueFixedIndex = GetPossibleCountByState(arenaRoomState - 1, TeamType.TEAM_BLUE);

		for (int i = 0, count = _redFixedIndex; i < count; ++i)
		{
			_redSequenceItemList[i].SendMessage("SetFocus", false);
			if (i < _redLastSequence)
			{
				_redSequenceItemList[i].SendMessage("SetData", i + 1);
			}
			else
			{
				_redSequenceItemList[i].SendMessage("SetData", GameUtil.ParseInt(0));
			}
		}

		for (int i = 0, count = _blueFixedIndex; i < count; ++i)
		{
			_blueSequenceItemList[i].SendMessage("SetFocus", false);
			if (i < _blueLastSequence)
			{
				_blueSequenceItemList[i].SendMessage("SetData", i + 1);
			}
			else
			{
				_blueSequenceItemList[i].SendMessage("SetData", GameUtil.ParseInt(0));
			}
		}
	}

	/// <summary>
	/// Sums _possibleCount over a team's own steps, up to and including the given state. Red counts
	/// from ARS_STEP1 and blue from ARS_STEP2, in steps of two, reading the item list at each
	/// state's integer value minus two. With entries of 1, 2 and 2 for red's steps, red at
	/// ARS_STEP5 gets 5. Blue at ARS_STEP1 gets 0 because the loop never runs. The slot lists are
	/// indexed up to this sum, so it must stay within battleMemberCount.
	/// </summary>
	private int GetPossibleCountByState(ArenaRoomState _arenaRoomState, TeamType _teamType)
	{
		int possibleCount = 0;

		int initState = _teamType == TeamType.TEAM_RED ? (int)ArenaRoomState.ARS_STEP1 : (int)ArenaRoomState.ARS_STEP2;
		for (int i = initState, maxState = (int)_arenaRoomState; i <= maxState; i += 2)
		{
			possibleCount += _arenaBattleModeBasicList._itemList[i - 2]._possibleCount;
		}

		return possibleCount;
	}
}
