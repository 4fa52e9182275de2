// The mission window's reward info: the daily missions' mileage reward lists (event and rotation, DailyMissionRewardInfoList)
// with their info popup, and the week tab's window (WeekMissionWindow) with its week boost list and its info popup.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The daily window's event and rotation reward lists (a slot a reward of MissionMileageDataBasicList.xml's event
		/// and rotation lists: one each) and their info popup; the week tab's window, built active (MissionWindow sends it
		/// SetWindow only while it is), with its list of the week boost days (a slot a row of WeekBoostBasicList.xml: four)
		/// and its info popup. The popups close by their ModalWindow.
		/// </summary>
		static void BuildMissionRewardInfo(MissionWindow _window)
		{
			// The achievement tab's score badge: its grade's icon and the score.
			Labels(_window._objectAchievement);
			Sprites(_window._objectAchievement);
			GameObject _dailyPopup = Child(s_modals, "DailyMissionRewardInfoPopup", false);
			DailyMissionRewardInfoPopup _daily = Add<DailyMissionRewardInfoPopup>(_dailyPopup);
			_daily._transformRewardArray = new[] { Child(_dailyPopup, "Reward0", true).transform };
			Labels(Fill(_daily)._objectInfoText);
			ShopModal(_dailyPopup);
			DailyMissionWindow _dailyWindow = _window._objectDailyMissionWindow.GetComponent<DailyMissionWindow>();
			foreach (GameObject _list in new[] { _dailyWindow._objectEventRewardList, _dailyWindow._objectRotationRewardList })
			{
				DailyMissionRewardInfoList _rewards = Add<DailyMissionRewardInfoList>(_list);
				_rewards._transformRewardArray = new[] { Child(_list, "Reward0", true).transform };
				_rewards._objectRewardInfoPopup = _dailyPopup;
			}

			GameObject _weekPopup = Child(s_modals, "WeekMissionInfoPopup", false);
			WeekMissionInfoPopup _weekInfo = Add<WeekMissionInfoPopup>(_weekPopup);
			_weekInfo._transformRewardArray = Transforms(_weekPopup, 4);
			ShopModal(_weekPopup);
			WeekMissionWindow _week = Fill(Add<WeekMissionWindow>(_window._objectWeekMissionWindow));
			Labels(_week._objectGridItem, _week._objectTitle, _week._objectLimitTime);
			Sprites(_week._objectGridItem, _week._objectGridIcon);
			WeekMissionRewardInfoList _days = Add<WeekMissionRewardInfoList>(_week._objectEventRewardList);
			_days._transformRewardArray = Transforms(_days.gameObject, 4);
			_days._objectRewardInfoPopup = _weekPopup;
			_window._objectWeekMissionWindow.SetActive(true);
		}

		/// <summary>_count active children of _parent, the slots a list's items stand in.</summary>
		static Transform[] Transforms(GameObject _parent, int _count)
		{
			Transform[] _slots = new Transform[_count];
			for (int i = 0; i < _count; i++)
			{
				_slots[i] = Child(_parent, "Reward" + i, true).transform;
			}
			return _slots;
		}
	}
}
