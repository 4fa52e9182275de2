/*
 * Reward list for one week, with a focus marker on today's slot. SetAttendance picks the week from
 * the attendance count, tells the window to highlight that tab, fills each slot and marks received
 * days. When the stored event is not AE_ALREADY, it asks the window for the reward viewer one
 * frame later. On OnCompleteClose it animates today's check and then tells the window the reward
 * sequence is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttendanceSlotList : MonoBehaviour
{
	public GameObject _objectAttendanceWindow;

	public List<GameObject> _objectSlotList;

	private GameObject _objectFocusItem;

	private Transform _transFocusItem;

	private Dictionary<int, List<AttendanceRewardBasic>> _dicAttendanceRewardBasicList;

	private AttendanceSetData _setBasic;

	private readonly int _listCount = 7;

	public Vector3 _focusScale = new Vector3(0.9f, 0.9f, 1f);

	private void Awake()
	{
		_objectFocusItem = Object.Instantiate(Resources.Load("Prefabs/Effect/AttendanceFocus", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		_transFocusItem = _objectFocusItem.transform;
		_transFocusItem.parent = base.transform;
		_transFocusItem.localPosition = Vector3.zero;
		_transFocusItem.localScale = _focusScale;
		_objectFocusItem.SetActive(value: false);
		_dicAttendanceRewardBasicList = AttendanceRewardData.GetDicAttendanceRewardBasicList();
		int i = 0;
		for (int count = _objectSlotList.Count; i < count; i++)
		{
			_objectSlotList[i].SendMessage("SetEventTrigger", base.gameObject);
		}
	}

	private void SetAttendance(AttendanceSetData _data)
	{
		_setBasic = _data;
		SetAttendanceSlotItem(_setBasic.GetAttendanceCount());
		OnFocusTargetItem(_setBasic.GetAttendanceCount(), 0f);
	}

	private int GetItemArray(int _checkCount)
	{
		// Zero-based slot for a 1-based day count: 10 gives 9 % 7 = 2, 7 gives 6, and 8 gives 0. A
		// count of 0 gives -1, because C# remainders keep the dividend's sign.
		return (_checkCount - 1) % _listCount;
	}

	private int GetCurrentAttendanceRound(int _checkCount)
	{
		// Zero-based week: 7 gives 0, and 8 and 10 give 1. A count of 0 gives 0 because integer
		// division truncates toward zero.
		return (_checkCount - 1) / _listCount;
	}

	private void SetAttendanceSlotItem(int _checkCount)
	{
		int currentAttendanceRound = GetCurrentAttendanceRound(_checkCount);
		int checkDay = _setBasic.GetAttendanceCount();
		if (_setBasic.GetEventType() != AttendanceEvent.AE_ALREADY)
		{
			// While a reward is pending, today's day is left unchecked so FillAmount can animate
			// it after the viewer closes.
			checkDay = _setBasic.GetAttendanceCount() - 1;
		}
		_objectAttendanceWindow.SendMessage("SetCurrentKey", currentAttendanceRound);
		_objectAttendanceWindow.SendMessage("SelectTabIndex", currentAttendanceRound);
		SetListItem(currentAttendanceRound);
		SetCheckIcon(checkDay);
		if (_setBasic.GetEventType() != AttendanceEvent.AE_ALREADY)
		{
			StartCoroutine("DelayAttendanceReward");
		}
	}

	private IEnumerator DelayAttendanceReward()
	{
		// Waits one frame after the slots are filled, then looks up today's reward by week and
		// slot and asks the window to show it.
		yield return null;
		int currentAttendanceRound = GetCurrentAttendanceRound(_setBasic.GetAttendanceCount());
		int itemArray = GetItemArray(_setBasic.GetAttendanceCount());
		AttendanceRewardBasic attendanceRewardBasic = _dicAttendanceRewardBasicList[currentAttendanceRound][itemArray];
		SelectItem(new ViewerCardInfo(attendanceRewardBasic._itemType, attendanceRewardBasic._itemCode, attendanceRewardBasic._itemCount, 0u, 0u, null, base.gameObject, "OnCompleteClose", true));
	}

	private void OnCompleteClose()
	{
		StartCoroutine("ReciveEventAfterProcess");
	}

	private IEnumerator ReciveEventAfterProcess()
	{
		int itemArray = GetItemArray(_setBasic.GetAttendanceCount());
		// Today's slot plays its check animation. The window re-enables close and tabs one frame
		// later.
		_objectSlotList[itemArray].SendMessage("FillActioniCheckIcon");
		yield return null;
		_objectAttendanceWindow.SendMessage("OnCompletAttendanceRewardEvent");
	}

	private void TabClickFocusItem(int _key)
	{
		_objectFocusItem.SetActive(value: false);
		int currentAttendanceRound = GetCurrentAttendanceRound(_setBasic.GetAttendanceCount());
		if (currentAttendanceRound == _key)
		{
			OnFocusTargetItem(_setBasic.GetAttendanceCount(), 0f);
		}
	}

	private void OnFocusTargetItem(int _checkCount, float _fadeEffectSec)
	{
		_objectFocusItem.SetActive(value: false);
		int itemArray = GetItemArray(_checkCount);
		Transform slotTransform;
		if (_setBasic.GetEventType() == AttendanceEvent.AE_RECIVE_FIRST)
		{
			// On AE_RECIVE_FIRST the focus goes to the first slot regardless of the count.
			slotTransform = _objectSlotList[0].transform;
		}
		else
		{
			// Other events reject out-of-range slots, such as -1 from a count of 0, by logging and
			// leaving the focus hidden.
			if (itemArray < 0 || itemArray > _objectSlotList.Count - 1)
			{
				GameUtil.Log("Exception FoucsTargetItem Out of Index");
				return;
			}
			slotTransform = _objectSlotList[itemArray].transform;
		}
		if (slotTransform != null)
		{
			_transFocusItem.parent = slotTransform;
			_transFocusItem.localPosition = Vector3.zero;
			_transFocusItem.localScale = _focusScale;
			_objectFocusItem.SetActive(value: true);
			_objectFocusItem.SendMessage("SetColor", 0f);
			_objectFocusItem.SendMessage("ActiveProcess", _fadeEffectSec);
			_objectFocusItem.SendMessage("SetFocusFlicker", true);
		}
	}

	private void SetListItem(int _key)
	{
		// Slot i gets reward i of the week, so the week's list needs at least as many entries as
		// there are slots.
		if (_dicAttendanceRewardBasicList.ContainsKey(_key))
		{
			int i = 0;
			for (int count = _objectSlotList.Count; i < count; i++)
			{
				_objectSlotList[i].SendMessage("SetAttendanceItem", _dicAttendanceRewardBasicList[_key][i]);
			}
		}
	}

	private void SetCheckIcon(int _day)
	{
		int i = 0;
		for (int count = _objectSlotList.Count; i < count; i++)
		{
			_objectSlotList[i].SendMessage("OnCheckIcon", _day);
		}
	}

	private void SelectItem(ViewerCardInfo _viewerInfo)
	{
		_objectAttendanceWindow.SendMessage("CreateViewer", _viewerInfo);
	}
}
