// The festivals' windows of issue 95, from their bundles: the newbie attendance board (festival type 1) with its days.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static void RegisterFestival()
		{
			// The newbie attendance board: a place for each of the table's seven days (a day row made under each in its
			// Init), the player's marker (made there too) and its balloon; closed by its ModalWindow.
			GameObject _newbie = Bundle("NewbieAttendanceWindow");
			NewbieAttendanceWindow _board = _newbie.AddComponent<NewbieAttendanceWindow>();
			GameObject _days = Kit.Child(_newbie, "Days", true);
			_board._transformGridItem = new Transform[7];
			for (int i = 0; i < _board._transformGridItem.Length; i++)
			{
				_board._transformGridItem[i] = Kit.Child(_days, "Day" + (i + 1), true).transform;
			}
			_board._objectBalloonText = Kit.Child(Kit.Child(_newbie, "Balloon", true), "BalloonText", false);
			Kit.Labels(_board._objectBalloonText);
			_board._objectBalloonText.SetActive(false);
			Kit.Fill(_board);
			Kit.Fill(_newbie.AddComponent<ModalWindow>());
			Resource("Prefabs/PackageGUI/PackageChar");
			// A day: its number, its two rewards' texts and images, its next-day flag and its claimed mark (filled as it is got).
			GameObject _dayRow = Resource("Prefabs/Festival/NewbieAttendanceGridItem");
			NewbieAttendanceGridItem _day = _dayRow.AddComponent<NewbieAttendanceGridItem>();
			_day._objectRewardText = new[] { Kit.Child(_dayRow, "RewardText1", true), Kit.Child(_dayRow, "RewardText2", true) };
			_day._objectRewardIcon = new[] { Kit.Child(_dayRow, "RewardIcon1", true), Kit.Child(_dayRow, "RewardIcon2", true) };
			Kit.Fill(_day);
			Kit.Labels(_day._objectDayText);
			Kit.Labels(_day._objectRewardText);
			Kit.Sprites(_day._objectRewardIcon);
		}
	}
}
