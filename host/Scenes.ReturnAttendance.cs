// The returning player's attendance window ("ReturnAttendanceCheckWindow - Modal", which checkAttendanceReward opens for
// attendance type 2): its slot list (ReturnAttendanceSlotList) of seven day slots (ReturnAttendanceItem), as the normal one has.
using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildReturnAttendanceList()
		{
			GameObject _window = s_findList.Find(_object => _object.name == "ReturnAttendanceCheckWindow - Modal");
			GameObject _list = Child(_window, "ReturnAttendanceItemList", false);
			ReturnAttendanceSlotList _slots = Add<ReturnAttendanceSlotList>(_list);
			_slots._objectReturnAttendanceWindow = _window;
			_slots._objectSlotList = new List<GameObject>();
			for (int i = 0; i < 7; i++)
			{
				// A day slot: its day and reward's title, the reward's image, its check mark (filled when the day is taken).
				ReturnAttendanceItem _item = AddChild<ReturnAttendanceItem>(_list, "Slot" + i, true);
				Sprites(_item._objectRewardIcon);
				_slots._objectSlotList.Add(_item.gameObject);
			}
			Fill(_slots);
			_window.GetComponent<ReturnAttendanceCheckWindow>()._objectAttendanceItemList = _list;
		}
	}
}
