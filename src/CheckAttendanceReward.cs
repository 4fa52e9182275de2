/*
 * Sends a checkAttendanceReward request with no body and applies the daily attendance state from
 * the response. Account day, party raid count and the account-day mission are processed for every
 * response. The two first-check results reset daily data and grant reward items, cap and store the
 * attendance count, open the window matching the attendance flag, process continuous attendance
 * and request shop buy limits. The already-checked result refreshes only the flag, count and
 * continuous attendance, then checks missions and the web view. Both attendance branches share
 * ProcessNewbieAttendance.
 */
using System;
using UnityEngine;

public class CheckAttendanceReward : WebRequestBasic
{
    public CheckAttendanceReward(RequestCompleteDelegate _onDelegate)
    : base("checkAttendanceReward", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {   
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));
        // A negative result keeps the stored account day. The next two lines still run and read
        // their fields from the response.
        if (0 <= result)
        {
            UserDataManager.UserData.SetCreateAccountDay(Convert.ToInt32(GetJsonToString(_json, "today_join_count")));
        }

        UserDataManager.DailyData.SetPartyRaidPlayCount(Convert.ToInt32(GetJsonToString(_json, "party_raid_play_count")));
        // Reported with the account day as it stands after the update above, or the old value for
        // a negative result.
        MissionManager.CompleteMission((int)(MissionEventType.MET_ACCOUNT_PLAY_DAY), 0, UserDataManager.UserData.GetCreateAccountDay());

        // Cap for reward_count, chosen from the flag within each branch.
        int maxAttendanceCount = 0;
        switch (result)
        {
            case (int)AttendanceEvent.AE_FIRST_TYPE:
            case (int)AttendanceEvent.AE_NORMALL:
                // 과거 날짜와 다르다면 서버시간과 로컬시간 갱신
                string todayDate = GetJsonToString(_json, "today_date");
                // The cached date and week are written straight from this response. The separate
                // GlobalDateRequest is sent with no completion delegate.
                if (todayDate != GlobalDateManager.GetTodayDate())
                {
                    WebServerModule.instance.Request(new GlobalDateRequest(null));
                    GlobalDateManager.SetTodayDate(todayDate);
                    GlobalDateManager.SetTodayWeek(Convert.ToInt32(GetJsonToString(_json, "today_week")));
                }

                // Mission and daily resets happen only on the two first-check results.
                MissionManager.ResetOneDayEventMission();
                UserDataManager.DailyData.SetDefaultDailyData();
                // The flag must be stored first because GetAttendanceFlag is read right after it.
                UserDataManager._attendanceSetData.SetAttenDanceFlag(Convert.ToInt32(GetJsonToString(_json, "attendance_type")));
                // Response children with a count field are reward items and are added to the
                // user's items.
                for (int i = 0, count = _json.Count; i < count; i++)
                {
                    JSONObject data = _json[i];
                    if (data.GetField("count") == null)
                    {
                        continue;
                    }

                    UserDataManager.AddUserItemByClient(Convert.ToUInt32(GetJsonToString(data, "index")), Convert.ToInt32(GetJsonToString(data, "type")), Convert.ToInt32(GetJsonToString(data, "code")), Convert.ToInt32(GetJsonToString(data, "count")));
                }

                // AF_NORMAL uses the basic reward count, and any other flag uses the
                // return-attendance list count.
                if (UserDataManager._attendanceSetData.GetAttendanceFlag() == AttendanceFlag.AF_NORMAL)
                {
                    maxAttendanceCount = AttendanceRewardData.GetAttendanceBasicCount();
                }
                else
                {
                    maxAttendanceCount = AttendanceRewardData.GetReturnAttendanceRewardBasicListCount();
                }

                // With a cap of 7 and reward_count 9, the stored count is 7. With reward_count 3,
                // it is 3.
                UserDataManager._attendanceSetData.SetAttendanceCount(Mathf.Min(maxAttendanceCount, (int)Convert.ToInt32(GetJsonToString(_json, "reward_count"))));

                // A flag that is neither AF_NORMAL nor AF_RETURN opens no window. The steps that
                // follow still run.
                if (UserDataManager._attendanceSetData.GetAttendanceFlag() == AttendanceFlag.AF_NORMAL)
                {
                    if (FindObjectManager.instance != null)
                    {
                        GameObject attendanceCheckWindow = FindObjectManager.instance.GetObject("AttendanceCheckWindow - Modal");
                        if (attendanceCheckWindow != null)
                        {
                            attendanceCheckWindow.SetActive(true);
                            // The result code is passed to the window as an AttendanceEvent so it
                            // can tell the first-check case from the normal one.
                            attendanceCheckWindow.SendMessage("OnAttendanceWindow", (AttendanceEvent)result);
                        }
                    }
                }
                else if (UserDataManager._attendanceSetData.GetAttendanceFlag() == AttendanceFlag.AF_RETURN)
                {
                    GameUtil.Log("RETURN ATTENDANCE");
                    if (FindObjectManager.instance != null)
                    {
                        GameObject attendanceCheckWindow = FindObjectManager.instance.GetObject("ReturnAttendanceCheckWindow - Modal");
                        if (attendanceCheckWindow != null)
                        {
                            attendanceCheckWindow.SetActive(true);
                            attendanceCheckWindow.SendMessage("OnAttendanceWindow", (AttendanceEvent)result);
                        }
                    }
                }

                // Continuous attendance runs after the window is shown, and the shop buy-limit
                // refresh is sent with no delegate.
                ProcessNewbieAttendance(_json);
                WebServerModule.instance.Request(new ShopBuyLimitRequest(null));
                break;
            // Already checked: no rewards, no daily reset and no window. Only the flag and the
            // capped count are refreshed.
            case (int)AttendanceEvent.AE_ALREADY_CHECK:
                UserDataManager._attendanceSetData.SetAttenDanceFlag(Convert.ToInt32(GetJsonToString(_json, "attendance_type")));
                if (UserDataManager._attendanceSetData.GetAttendanceFlag() == AttendanceFlag.AF_NORMAL)
                {
                    maxAttendanceCount = AttendanceRewardData.GetAttendanceBasicCount();
                }
                else
                {
                    maxAttendanceCount = AttendanceRewardData.GetReturnAttendanceRewardBasicListCount();
                }

                UserDataManager._attendanceSetData.SetAttendanceCount(Mathf.Min(maxAttendanceCount, (int)Convert.ToInt32(GetJsonToString(_json, "reward_count"))));
                ProcessNewbieAttendance(_json);
                MissionManager.CheckPossibleMission();

                // The web view open step runs only when the manager exists and reports
                // IsFirstOpen.
                if (WebViewManager.instance && WebViewManager.instance.IsFirstOpen)
                {
                    WebViewManager.instance.WebViewOpenProcessEvent();
                }
                break;
        }
        // Every result, including unlisted ones, goes through RequestComplete.
        return RequestComplete(result);
    }

    /// <summary>
    /// Updates continuous (newbie) attendance from optional response fields. The previous current
    /// count is copied to FestivalManager before being overwritten, so the before and after values
    /// are both available.
    /// </summary>
    private void ProcessNewbieAttendance(JSONObject _json)
    {
        FestivalManager.Instance.BeforeNewbieAttendanceCount = UserDataManager.UserData.NewbieAttendanceCurrentCount;
        // Used as a condition, the returned field counts as true when present.
        if (_json.GetField("continue_reward_count"))
        {
            UserDataManager.UserData.NewbieAttendanceRewardCount = Convert.ToInt32(GetJsonToString(_json, "continue_reward_count"));
            UserDataManager.UserData.NewbieAttendanceCurrentCount = Convert.ToInt32(GetJsonToString(_json, "continue_current_count"));

            // Saved only after both counts are set, so the stored pair stays consistent.
            UserDataManager.UserData.SaveNewbieAttendancePlayerPrefs();
            JSONObject attensuccessData = _json.GetField("continue_reward");
            // The reward block is optional. The tracking event, the reward flag and item grants
            // happen only when it is present.
            if (attensuccessData != null)
            {
                AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_VISIT_CONTINUE, UserDataManager.UserData.NewbieAttendanceRewardCount);
                FestivalManager.Instance.IsNewbieAttendanceReward = true;
                for (int i = 0; i < attensuccessData.Count; i++)
                {
                    JSONObject data = attensuccessData[i];
                    if (data.GetField("count") == null)
                    {
                        continue;
                    }

                    UserDataManager.AddUserItemByClient(Convert.ToUInt32(GetJsonToString(data, "index")), Convert.ToInt32(GetJsonToString(data, "type")), Convert.ToInt32(GetJsonToString(data, "code")), Convert.ToInt32(GetJsonToString(data, "count")));
                }
            }
        }
        else
        {
            // Without continue_reward_count, the reward count is set to the maximum and the
            // current count is left unchanged.
            if (UserDataManager.UserData != null)
            {
                UserDataManager.UserData.NewbieAttendanceRewardCount = ContinuousAttendanceData.GetMaxAttendanceCount();
            }
        }

    }
}
