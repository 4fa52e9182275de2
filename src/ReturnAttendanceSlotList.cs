/*
 * Fills the returning-user attendance slots and runs the reward sequence. SetAttendance loads the
 * reward list, returns any earlier NPC and spawns the list's NPC. It then binds each slot and
 * sends the received-day and current-day markers. When the event type is not AE_ALREADY, a viewer
 * for today's reward opens one frame later with this object and OnCompleteClose. Without
 * FindObjectManager, OnCompleteClose is called directly, and it fills today's mark and then
 * notifies the attendance window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReturnAttendanceSlotList : MonoBehaviour
{
	public Transform		_transformNpcParent;
	public GameObject		_objectReturnAttendanceWindow;
	public List<GameObject> _objectSlotList;

	private AttendanceSetData _attendanceSetData;
	private ReturnsAttendanceRewardBasicList _data;
	private GameObject		_objectNpc;

	private void SetAttendance( AttendanceSetData _attendanceData )
	{
		_data = AttendanceRewardData.GetReturnAttendanceRewardBasicList();
		if( _objectNpc != null )
		{
			NpcPrefabsManager.Instance.ReturnNpcPrefab( _objectNpc, false );
		}
		_attendanceSetData = _attendanceData;
		SetAttendanceSlotItem();
		SetSelectLine( _attendanceSetData.GetAttendanceCount() );
	}

	private void SetAttendanceSlotItem()
	{
		int attendanceCount = _attendanceSetData.GetAttendanceCount();
		if( _attendanceSetData.GetEventType() != AttendanceEvent.AE_ALREADY )
		{
			// On a new attendance the count already includes today, so one fewer day is marked and
			// today is left for the fill effect. For example, a count of 4 checks days 1 to 3.
			attendanceCount = _attendanceSetData.GetAttendanceCount()-1;
		}

		SetListItem();
		SetCheckIcon( attendanceCount );

		if( _attendanceSetData.GetEventType() != AttendanceEvent.AE_ALREADY )
		{
			StartCoroutine( "DelayAttendanceReward" );
		}
	}

	private IEnumerator DelayAttendanceReward()
	{
		yield return null;
		// The index is the count capped at the list size, minus one. With 7 rewards, a count of 4
		// picks index 3 and a count of 9 picks index 6.
		ReturnsAttendanceRewardBasic _rewardBasic = _data._itemList[ Mathf.Min( _data._itemList.Count, _attendanceSetData.GetAttendanceCount() ) - 1 ];
		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetViewer( new ViewerCardInfo( _rewardBasic._itemType, _rewardBasic._itemCode, _rewardBasic._itemCount, 0, 0, null, gameObject, "OnCompleteClose", true, 0 ) );
		}
		else
		{
			OnCompleteClose();
		}
	}

	private void OnCompleteClose()
	{
		StartCoroutine( "ReciveEventAfterProcess" );
	}

	private IEnumerator ReciveEventAfterProcess()
	{
		_objectSlotList[ Mathf.Min( _data._itemList.Count, _attendanceSetData.GetAttendanceCount() ) -1 ].SendMessage("FillActioniCheckIcon");
		// FillActioniCheckIcon 출석체크 이펙트.
		yield return null;
		// Sent one frame after the fill starts, not when it finishes, so the window unblocks while
		// the 0.7 s animation still plays.
		_objectReturnAttendanceWindow.SendMessage( "OnCompletAttendanceRewardEvent" );
	}

	private void SetListItem()
	{
		// An empty name or the literal "none" skips spawning an NPC.
		if( !string.IsNullOrEmpty( _data._npcPrefab ) ) 
		{
			if( _data._npcPrefab			!= "none" )
			{
				if( NpcPrefabsManager.Instance	!= null )
				{
					_objectNpc	= NpcPrefabsManager.Instance.GetNpcPrefab( _data._npcPrefab, _transformNpcParent );
					if( _objectNpc				!= null )
					{
						_objectNpc.SetActive(true);
					}
				}
			}
		}
		// Only slots that have a reward are bound, so the slot list needs at least as many entries
		// as rewards. Extra slots hide their line and skip the check mark.
		for( int i=0, max=_data._itemList.Count; i<max; ++i )
		{
			_objectSlotList[i].SendMessage( "SetReturnsAttendanceItem", _data._itemList[i] );
		}
	}

	private void SetCheckIcon( int _day )
	{
		for( int i=0, max=_objectSlotList.Count; i<max; ++i )
		{
			_objectSlotList[i].SendMessage( "OnCheckIcon", _day );
		}
	}

	private void SetSelectLine( int _day )
	{
		for( int i=0, max=_objectSlotList.Count; i<max; ++i )
		{
			_objectSlotList[i].SendMessage( "SetSelectLine", _day );
		}
	}
}
