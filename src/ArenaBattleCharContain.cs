/*
 * Shows both teams' usable-character panels during an arena battle. When a turn starts, the team
 * whose turn it is gets moved under _transformActive at full size. The other team goes under this
 * object at _inactiveScale and is told its turn ended. The turn-related handlers act only while
 * the room state is between ABS_TURN_ING and ABS_TURN_END inclusive, compared by numeric value
 * after the cast. The remaining handlers forward to the owner's team panel.
 */
using UnityEngine;

public class ArenaBattleCharContain : MonoBehaviour
{
	public GameObject		_objectBlueUsableCharContain;
	public GameObject		_objectRedUsableCharContain;

	public Transform		_transformActive = null;
	public Vector3			_inactiveScale;

	/// <summary>
	/// This object's own transform, which serves as the parent for the panel that is waiting.
	/// </summary>
	Transform				_transformInactive = null;
	Transform				_transformBlue = null;
	Transform				_transformRed = null;


	void Awake()
	{
		_transformInactive = gameObject.transform;
		_transformBlue = _objectBlueUsableCharContain.transform;
		_transformRed = _objectRedUsableCharContain.transform;
	}


	void StartTurn()
	{
		if(ArenaBattleManager.instance == null)
			return;
		
		ArenaBattleUIUpdateInfo info = ArenaBattleManager.instance.GetUIUpdateInfo();
		if(info == null)
			return;
		
		if(info._arenaRoomState < (ArenaRoomState)ArenaBattleState.ABS_TURN_ING || info._arenaRoomState > (ArenaRoomState)ArenaBattleState.ABS_TURN_END)
			return;


		// Both panels are deactivated before being reparented and reactivated. The waiting side
		// gets EndTurn before the active side gets StartTurn.
		_objectBlueUsableCharContain.SetActive(false);
		_objectRedUsableCharContain.SetActive(false);

		if(info._teamType == TeamType.TEAM_BLUE)
		{
			_transformBlue.parent = _transformActive;
			_transformBlue.localScale = Vector3.one;

			_transformRed.parent = _transformInactive;
			_transformRed.localScale = _inactiveScale;

			_objectRedUsableCharContain.SetActive(true);
			_objectRedUsableCharContain.SendMessage("EndTurn");

			_objectBlueUsableCharContain.SetActive(true);
			_objectBlueUsableCharContain.SendMessage("StartTurn");
		}
		else if(info._teamType == TeamType.TEAM_RED)
		{
			_transformRed.parent = _transformActive;
			_transformRed.localScale = Vector3.one;

			_transformBlue.parent = _transformInactive;
			_transformBlue.localScale = _inactiveScale;

			_objectBlueUsableCharContain.SetActive(true);
			_objectBlueUsableCharContain.SendMessage("EndTurn");

			_objectRedUsableCharContain.SetActive(true);
			_objectRedUsableCharContain.SendMessage("StartTurn");
		}
	}


	/// <summary>
	/// Refreshes the icons on both panels, unlike UpdateCharContain, which refreshes only the
	/// owner's team.
	/// </summary>
	void SetStartObserver()
	{
		if(ArenaBattleManager.instance == null)
			return;

		if(ArenaBattleManager.instance.GetState() < (ArenaRoomState)ArenaBattleState.ABS_TURN_ING ||
			ArenaBattleManager.instance.GetState() > (ArenaRoomState)ArenaBattleState.ABS_TURN_END)
			return;		

		_objectBlueUsableCharContain.SendMessage("UpdateCharIcon");
		_objectRedUsableCharContain.SendMessage("UpdateCharIcon");
	}


	void UpdateCharContain()
	{
		if(ArenaBattleManager.instance == null)
			return;
		
		ArenaBattleUIUpdateInfo info = ArenaBattleManager.instance.GetUIUpdateInfo();
		if(info == null)
			return;
		
		if(info._arenaRoomState < (ArenaRoomState)ArenaBattleState.ABS_TURN_ING || info._arenaRoomState > (ArenaRoomState)ArenaBattleState.ABS_TURN_END)
			return;

		if(BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
			_objectBlueUsableCharContain.SendMessage("UpdateCharIcon");
		else if(BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
			_objectRedUsableCharContain.SendMessage("UpdateCharIcon");
	}
	
	/// <summary>
	/// Sends nothing when the owner team is neither blue nor red.
	/// </summary>
	void ResetCharContain()
	{
		if(BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
			_objectBlueUsableCharContain.SendMessage("ResetCharContain");
		else if(BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
			_objectRedUsableCharContain.SendMessage("ResetCharContain");
	}
	
	/// <summary>
	/// Every owner team other than blue is sent to the red panel.
	/// </summary>
	void OnChangeDeckCharGridIndex(int _selectGrid)
	{
		if(BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
			_objectBlueUsableCharContain.SendMessage("OnChangeDeckCharGridIndex", _selectGrid);
		else
			_objectRedUsableCharContain.SendMessage("OnChangeDeckCharGridIndex", _selectGrid);
	}
	
	void ChangeCharChangeSelect()
	{
		if(BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
			_objectBlueUsableCharContain.SendMessage("ChangeCharChangeSelect");
		else
			_objectRedUsableCharContain.SendMessage("ChangeCharChangeSelect");
	}
}
