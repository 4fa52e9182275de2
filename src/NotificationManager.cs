/*
 * Schedules device-side local notifications and in-session alarms from the rows of the
 * notification table. When the app pauses or quits, RegNotification cancels every known id through
 * ClearAllNoti and asks SetNotification to work out a delay in seconds for each row.
 * AddNotification then passes that delay through the quiet-hour checks in IsAble, CheckMidnight
 * and CheckHour, hands it to PlatformManager, and collects badge entries in _list, which
 * BuildNotification forwards to the Android activity. On resume, a coroutine delayed by one frame
 * clears everything again, and AllRegisterInGameAlarm starts one waiting coroutine per alarm type;
 * when it finishes waiting, that coroutine inserts an EventAlarmBasic. Coroutines are started and
 * stopped by their method-name strings, so those strings must keep matching the method names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single component that survives scene loads. Its Unity callbacks drive registration on pause and
/// quit and re-arm the in-game alarms on resume.
/// </summary>
public class NotificationManager : MonoBehaviour {
    private static NotificationManager s_instance;
    /// <summary>
    /// Lazy lookup that runs FindObjectOfType only while the cached field is null. If no instance
    /// exists in the scene, it logs and returns null, so callers must check the result. It searches
    /// again on every access until an instance is found.
    /// </summary>
    public static NotificationManager instance { get {
            if(null == s_instance) {
                s_instance = FindObjectOfType(typeof(NotificationManager)) as NotificationManager;
                if (null == s_instance) {
                    GameUtil.Log("NotificationManager Fail to Get");
                }
            }
            return s_instance;
        }}

    /// <summary>
    /// Badge entries gathered by AddNotification during one registration pass. ClearAllNoti empties
    /// it at the start of each pass, and BuildNotification sorts it and sends it out at the end.
    /// </summary>
    public List<SimpleNotiInfo> _list = new List<SimpleNotiInfo>();

    /// <summary>
    /// AddNotification stops before adding a badge entry when the plugin reports an SDK version at
    /// or above this value.
    /// </summary>
    private readonly int _badgeLimitSdk = 26;
    private void Awake()
    {
        // Keeps the object alive across scene loads so the pause and quit callbacks still reach it
        // after scene changes.
        DontDestroyOnLoad(this.gameObject);
        GameUtil.AddDontDestroyObject(this.gameObject);
    }

    private void OnDestroy()
    {
        // Drops the cached reference so the next access to the getter searches the scene again.
        s_instance = null;
    }

    void OnApplicationQuit()
    {
        // Device notifications are registered before the cached reference is cleared, because
        // RegNotification runs on this instance.
        RegNotification();
        s_instance = null;
    }

    void OnApplicationPause(bool _pause)
    {
        // true means the app is going to the background, so notifications are scheduled. false
        // means it is returning, so those notifications are cancelled and in-game alarms take
        // over.
        if (_pause)
        {
            RegNotification();
        }
        else
        {
            // Started by its name string, so renaming AfterApplicationPause breaks this call
            // without a compile error.
            StartCoroutine("AfterApplicationPause");
        }
    }

    private IEnumerator AfterApplicationPause()
    {
        // Defers clearing and re-arming to the next frame instead of running them inside the pause
        // callback.
        yield return null;
        // Order matters: pending device notifications are cancelled first, then the in-session
        // coroutines are restarted for the same events.
        ClearAllNoti();
        AllRegisterInGameAlarm();
    }

    public void ClearAllNoti()
    {
        // Cancels the fixed ids 0 to 7, which include ids 3 and 4 used by SetInduceConnectionNoti.
        for (int i = 0; i < 8; i++)
        {
            PlatformManager.LocalNotificationCancel(i);
        }

        List<NotificationBasic> notificationBasicList = NotificationData.GetNotificationBasicItemList();
        if (notificationBasicList != null)
        {
            // A missing key reads as 0, so on the first pass the flag is false and the wider
            // fallback range below is used.
            bool isClearDone = (PlayerPrefs.GetInt("_clearnoti_temp_") != 0);
            
            for (int i = 0, count = notificationBasicList.Count; i < count; ++i)
            {
                PlatformManager.LocalNotificationCancel(notificationBasicList[i]._index);
                // Roulette, mining, event dungeon and arena get their extra same-type ids cancelled
                // here. Slot j is
                // cancelled as j * SAME_TYPE_PUSH_INDEX + index, starting at 1 because slot 0 is
                // the base index cancelled just above.
                if(notificationBasicList[i]._index == (int)NotificationType.NT_ROULETTE || notificationBasicList[i]._index == (int)NotificationType.NT_TERRITORY_MINING_COMPLETE
                    || notificationBasicList[i]._index == (int)NotificationType.NT_EVENT_DUNGEON_OPEN || notificationBasicList[i]._index == (int)NotificationType.NT_ARENA_OPEN_2)
                {
                    // Before the flag is set, 80 slots are assumed, so j runs from 1 to 79. After
                    // that, the table's count is used. For example, a count of 5 cancels j = 1 to
                    // 4, giving ids 1*SAME_TYPE_PUSH_INDEX+index through
                    // 4*SAME_TYPE_PUSH_INDEX+index.
                    int sameTypeMaxCount = isClearDone ? NotificationData.GetNotificationSameTypeContentsMaxCount() : 80;

                    for (int j = 1; j < sameTypeMaxCount; ++j)
                    {
                        int id = (j * NotificationData.SAME_TYPE_PUSH_INDEX + notificationBasicList[i]._index);
                        PlatformManager.LocalNotificationCancel(id);
                    }
                }
            }
            // The flag is written only after a full pass over the table, so the 80-slot sweep
            // happens once per install, unless the table list comes back null.
            if (isClearDone == false)
            {
                PlayerPrefs.SetInt("_clearnoti_temp_", 1);
                PlayerPrefs.Save();
            }
        }

        // Clears the badge list so entries from an earlier pass don't pile up when RegNotification
        // adds new ones.
        _list.Clear();
    }

    /// <summary>
    /// Returns without clearing or scheduling anything when AppMonitor is missing, the current
    /// level is below 6, or the newbie state is not 5. Otherwise it clears, schedules each row,
    /// adds the two reconnection reminders, and then builds badges, in that order.
    /// </summary>
    void RegNotification()
    {
        if (AppMonitor.instance == null)
        {
            return;
        }

        if(AppMonitor.instance.GetCurrentLevel() < 6)
        {
            return;
        }

        if (UserDataManager.UserData.GetNewbieState() != 5)
        {
            return;
        }

        // Must run before any AddNotification call. It resets device ids and _list, so calling it
        // later would wipe this pass's work.
        ClearAllNoti();

        List<NotificationBasic> notificationBasicList = NotificationData.GetNotificationBasicItemList();
        if(notificationBasicList != null)
        {
            for(int i = 0, count = notificationBasicList.Count; i < count; ++i)
            {
                SetNotification(notificationBasicList[i]);
            }
        }

        // Adds reminders under the fixed ids 3 and 4, outside the table rows.
        SetInduceConnectionNoti();

        // Runs last so _list holds every badge entry added in this pass.
        BuildNotification();
    }

    /// <summary>
    /// Skips rows the player has switched off. Multi-notification types (event dungeon, arena
    /// phases, mining) call AddNotification themselves and return. The other handled types set
    /// i32RemainSec and fall through to the single AddNotification at the end. Types with no case
    /// return through default. When a case's condition fails, i32RemainSec stays 0 and nothing is
    /// scheduled.
    /// </summary>
    void SetNotification(NotificationBasic _notificationBasic)
    {
        if (_notificationBasic == null)
        {
            return;
        }

        if (GameSettingManager.NotificationSettingInfo.IsAblePush(_notificationBasic._index) == false)
        {
            return;
        }

        int i32RemainSec = 0;
        // Looked up once per row. The mining case performs the same lookup again for each slot.
        bool useAppIconBadge = GetUseAppIconBadge(_notificationBasic._index);
        NotificationType notificationType = (NotificationType)_notificationBasic._index;
        switch (notificationType)
        {
            case NotificationType.NT_EVENT_DUNGEON_OPEN:
                {
                    // 이벤트던전 입장 가능시 알림
                    int eventModeMinLimitStage = SpecialModeData.GetEventModeMinLimitCampaignStage();
                    // Only players whose campaign stage is past the event-mode limit get these
                    // notifications.
                    if (eventModeMinLimitStage < UserCampaignManager.GetStageNumber(0, 0))
                    {
                        //이벤트 별로 알림 설정(PushUIEventDungeon 제한 리스트 수만큼)
                        //이벤트 마감은 알림 없음
                        int sameTypeIndex = 0;
                        int sameTypeMaxCount = NotificationData.GetNotificationSameTypeContentsMaxCount();
                        List<EventDateData> eventList = EventDateManager.GetAllEventList();
                        // Sorts ascending by time until start so that same-type slots are assigned
                        // in start order.
                        eventList.Sort((x, y) => x.GetEventStartRemainSec().CompareTo(y.GetEventStartRemainSec()));
                        for (int i = 0; i < eventList.Count; ++i)
                        {
                            if(sameTypeIndex >= sameTypeMaxCount)
                            {
                                break;
                            }

                            if (eventList[i].GetEventType() != EventDateManager.EventType.ET_SPECIAL_MODE)
                            {
                                continue;
                            }
                            int checkSendSec = eventList[i].GetEventStartRemainSec();
                            // i32RemainSec holds the last scheduled start. The strict comparison
                            // skips events already started (0 or less) and events starting at the
                            // same second as the previous one. For example, starts of 0, 300, 300
                            // and 900 schedule 300 under the base id and 900 under the next slot.
                            if(checkSendSec >  i32RemainSec)
                            {
                                // The offset is taken before incrementing, so the first scheduled
                                // event uses the base index unchanged.
                                int indexOffsetSameTypePush = (sameTypeIndex * NotificationData.SAME_TYPE_PUSH_INDEX);
                                sameTypeIndex += 1;

                                i32RemainSec = checkSendSec;
                                AddNotification(_notificationBasic._index + indexOffsetSameTypePush, _notificationBasic._pushTitleText, _notificationBasic._pushBodyText, i32RemainSec, useAppIconBadge);
                            }
                        }
                    }
                }
                // Returns here so the shared AddNotification at the bottom doesn't add a second
                // entry with the last start time.
                return;
            case NotificationType.NT_ARENA_OPEN_2:
                if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() < UserCampaignManager.GetStageNumber(0, 0))
                {
                    //아레나 모든 페이즈 전체 알림
                    ArenaPhaseInfo info = ArenaManager.GetArenaPhaseInfo();
                    if (info == null)
                    {
                        return;
                    }

                    // The offset follows the phase's position in the list, even for phases that
                    // are skipped. Only phases that start in the future are scheduled.
                    for (int i = 0, count = info.PhaseDataList.Count; i < count; ++i)
                    {
                        int indexOffset = i * NotificationData.SAME_TYPE_PUSH_INDEX;
                        // Difference from the local clock, truncated to whole seconds by the int
                        // cast.
                        i32RemainSec = (int)(info.PhaseDataList[i].GetStartDateTime() - System.DateTime.Now).TotalSeconds;
                        if (i32RemainSec > 0)
                        {
                            AddNotification(_notificationBasic._index + indexOffset, _notificationBasic._pushTitleText, _notificationBasic._pushBodyText, i32RemainSec, useAppIconBadge);
                        }
                    }
                }
                return;
            case NotificationType.NT_DUEL_CLOSE:
                if (DuelModeData.GetData()._duelPlayLimitCampaignStage < UserCampaignManager.GetStageNumber(0, 0)
                    && GlobalDateManager.GetDuelWeekState() != TIME_WEEK_STATE.TWS_CLOSE)
                {
                    // The notification fires _pushEntryPointSeconds before the duel week ends. For
                    // example, 7200 seconds left with an entry point of 3600 fires in 3600
                    // seconds. When the remaining time is not above the entry point, nothing is
                    // sent.
                    if (GlobalDateManager.GetDuelWeekRemainSeconds() <= _notificationBasic._pushEntryPointSeconds)
                    {
                        return;
                    }

                    i32RemainSec = GlobalDateManager.GetDuelWeekRemainSeconds() - _notificationBasic._pushEntryPointSeconds;

                }
                break;
            case NotificationType.NT_NEW_STAR_DUEL_CLOSE:
                // Unlike the duel case, this gate checks that the remaining seconds are nonzero
                // rather than checking a week state.
                if (NewStarDuelData.GetData()._newStarDuelPlayLimitCampaignStage < UserCampaignManager.GetStageNumber(0, 0)
                    && GlobalDateManager.GetNewStarDuelWeekRemainSeconds() != 0)
                {
                    if (GlobalDateManager.GetNewStarDuelWeekRemainSeconds() <= _notificationBasic._pushEntryPointSeconds)
                    {
                        return;
                    }

                    i32RemainSec = GlobalDateManager.GetNewStarDuelWeekRemainSeconds() - _notificationBasic._pushEntryPointSeconds;
                }
                break;
            case NotificationType.NT_GUILD_WAR_CLOSE:
                if (GuildManager.IsGuild()
                    && GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH
                    && GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN)
                {
                    // The modulo keeps only the part of the remaining time below one DAY_SECONDS.
                    // For example, one day plus 3600 seconds reduces to 3600 before the entry
                    // point is subtracted.
                    int remainSec = GuildWarManager.GetGlobalTypeRemainSec() % GlobalDateManager.DAY_SECONDS;
                    if (remainSec <= _notificationBasic._pushEntryPointSeconds)
                    {
                        return;
                    }
                    i32RemainSec = remainSec - _notificationBasic._pushEntryPointSeconds;
                }     
                break;
            case NotificationType.NT_WORLD_BOSS_CLOSE:
                if(WorldBossData.GetLimitCampaignStage() <  UserCampaignManager.GetStageNumber(0, 0))
                {
                    if(WorldBossManager.RemainSeconds <= _notificationBasic._pushEntryPointSeconds)
                    {
                        return;
                    }
                    i32RemainSec = WorldBossManager.RemainSeconds - _notificationBasic._pushEntryPointSeconds;
                }
                break;
            case NotificationType.NT_TERRITORY_MINING_COMPLETE:
                {
                    List<TerritoryInvenBasic> list = TerritorialManager.GetTerritoryInvenBasicList();
                    if (list == null)
                    {
                        return;
                    }

                    // Adds one notification per extracting slot with a positive completion time.
                    // Every call uses the same base id.
                    for (int i = 0, count = list.Count; i < count; ++i)
                    {
                        if (list[i] == null)
                        {
                            continue;
                        }
                        if (list[i].GetInvenState() != TerritoryInvenState.TIS_EXTRACTION)
                        {
                            continue;
                        }
                        if (list[i].GetCompleteSeconds() <= 0)
                        {
                            continue;
                        }

                        // Each slot's own completion time is passed directly, so the i32RemainSec
                        // check at the bottom is never reached for this type.
                        AddNotification(_notificationBasic._index, _notificationBasic._pushTitleText, _notificationBasic._pushBodyText, list[i].GetCompleteSeconds(), GetUseAppIconBadge(_notificationBasic._index));
                    }
                }
                return;
            case NotificationType.NT_ROULETTE:
                // Requires the stage to be past the user-event limit and at least one retention
                // count left. The delay is the time until the next retention reward.
                if (UIBanData.GetUiBanBaicList()._userEventLimitCampaignStage < UserCampaignManager.GetStageNumber(0, 0)
                    && UserDataManager.DailyData.GetTimeRetentionCount() > 0)
                {
                    i32RemainSec = UserDataManager.DailyData.GetTimeRetentionRemainSeconds();
                }
                break;
            case NotificationType.NT_ARENA_TOURNAMENT_OPEN:
                if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() < UserCampaignManager.GetStageNumber(0, 0))
                {
                    // Continues only when EntryWeekEndRemainSeconds is negative. Its absolute
                    // value is then the time already elapsed past that point.
                    if(ArenaTournamentManager.EntryWeekEndRemainSeconds >= 0)
                    {
                        return;
                    }

                    if(ArenaTournamentManager.IsTournamentPlayer() == false)
                    {
                        //참가자가 아니면 리턴
                        return;
                    }

                    // Steps 2 and 3 are read by number, and their minutes are summed into the
                    // length of the window.
                    ArenaTournamentStepBasic tournamentBasic1 = ArenaTournamentData.GetArenaTournamentStepBasicByStep(2);
                    ArenaTournamentStepBasic tournamentBasic2 = ArenaTournamentData.GetArenaTournamentStepBasicByStep(3);

                    // Example: steps of 30 and 60 minutes give 5400 seconds. With 1200 seconds
                    // elapsed and an entry point of 600, 1800 is under 5400, so the notification
                    // fires in 3600 seconds.
                    int nextStepSeconds = tournamentBasic1._minute * GlobalDateManager.MINUTE_SECONDS + tournamentBasic2._minute * GlobalDateManager.MINUTE_SECONDS;
                    int absCloseSeconds = Mathf.Abs(ArenaTournamentManager.EntryWeekEndRemainSeconds);

                    if (absCloseSeconds + _notificationBasic._pushEntryPointSeconds >= nextStepSeconds)
                    {
                        return;
                    }

                    i32RemainSec = nextStepSeconds - (absCloseSeconds + _notificationBasic._pushEntryPointSeconds);
                }
                break;
            case NotificationType.NT_MOVEMENT_MAX:
                {
                    // Only schedules while movement is below the level maximum. Otherwise
                    // i32RemainSec stays 0.
                    int maxMovement = UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel());
                    if (UserDataManager.UserData.GetMovement() < maxMovement)
                    {
                        i32RemainSec = UserDataManager.UserData.GetMovementRemainSeconds();
                        // Time until full equals the seconds to the next point plus one full
                        // refill interval for each further missing point. For example, with 3
                        // points missing, the next in 120 seconds and 300 seconds per point, the
                        // delay is 120 + 2*300 = 720. Max clamps the extra term at 0.
                        i32RemainSec += Mathf.Max(0, (maxMovement - UserDataManager.UserData.GetMovement() - 1) * (GameDefaultData.Data._movementReduceMin * GlobalDateManager.MINUTE_SECONDS));
                    }
                }
                break;
            case NotificationType.NT_DUEL_SWOAD_MAX:
                {
                    // Same time-to-full formula as movement, using the duel sword cap and the
                    // refill minutes from the duel data.
                    int maxSword = DuelModeData.GetData()._maxDuelSword;
                    if (UserDataManager.UserData.GetDuelSword() < maxSword)
                    {
                        i32RemainSec = UserDataManager.UserData.GetDuelSwordRemainSeconds();
                        i32RemainSec += Mathf.Max(0, (maxSword - UserDataManager.UserData.GetDuelSword() - 1) * (DuelModeData.GetData()._duelSwordReduceMin * GlobalDateManager.MINUTE_SECONDS));
                    }
                }
                break;
            case NotificationType.NT_NEW_STAR_DUEL_SWOAD_MAX:
                {
                    // Same formula again for the new-star duel sword cap and its refill minutes.
                    int maxSword = NewStarDuelData.GetData()._maxNewStarDuelSword;
                    if (UserDataManager.UserData.GetNewStarDuelSword() < maxSword)
                    {
                        i32RemainSec = UserDataManager.UserData.GetNewStarDuelSwordRemainSeconds();
                        i32RemainSec += Mathf.Max(0, (maxSword - UserDataManager.UserData.GetNewStarDuelSword() - 1) * (NewStarDuelData.GetData()._newStarDuelSwordReduceMin * GlobalDateManager.MINUTE_SECONDS));
                    }
                }
                break;
            default:
                return;
        }

        // A zero or negative delay means the case's conditions were not met, so nothing is
        // scheduled.
        if (i32RemainSec > 0)
        {
            AddNotification(_notificationBasic._index, _notificationBasic._pushTitleText, _notificationBasic._pushBodyText, i32RemainSec, useAppIconBadge);
        }
    }

    /// <summary>
    /// When both player settings are off, every notification is rejected. With the night setting
    /// off, fire times before 08:00 today and in the 21:00-to-08:00 window are rejected. With the
    /// other setting off, the 08:00-to-21:00 window is rejected. With both on, every time passes.
    /// </summary>
    bool IsAble(int _remainSec)
    {
        string d = ("IsAbleNight : ");
        bool a = GameSettingManager.GameSettingData.IsAdvertiseNightTerm();
        GameUtil.Log(d + (a.ToString()));
        if(GameSettingManager.GameSettingData.IsAdvertiseNightTerm() == false && GameSettingManager.GameSettingData.IsAdvertiseTerm() == false)
        {
            GameUtil.LogWarning("IsAdvertiseNightTerm , IsAdvertiseTerm  All False");
            return false;
        }

        // These defaults are always overwritten before CheckHour uses them.
        double startHour = 0;
        double endHour = 11;

        bool isAble = true;
        
        //밤
        if (GameSettingManager.GameSettingData.IsAdvertiseNightTerm() == false)
        {
            startHour = 21;
            endHour = 11;

            // CheckMidnight runs first, and a false result skips the window check.
            isAble = CheckMidnight(_remainSec);
            if (isAble)
            {
                isAble = CheckHour(startHour, endHour, _remainSec);
            }
        }

        if (isAble)
        {
            if (GameSettingManager.GameSettingData.IsAdvertiseTerm() == false)
            {
                startHour = 8;
                endHour = 13;

                // 8 plus 13 hours ends the window at 21:00 on the same day.
                isAble = CheckHour(startHour, endHour, _remainSec);
            }
        }

        return isAble;
    }

    /// <summary>
    /// Builds 08:00 on the current calendar day, not on the fire day. For example, at 01:00 a delay
    /// of 3 hours gives 04:00 and is rejected, while a delay of 10 hours gives 11:00 and passes.
    /// Fire times on later days always pass here and are left to CheckHour.
    /// </summary>
    bool CheckMidnight(double _remainSec)
    {
        System.DateTime now = System.DateTime.Now;
        int startHour = 8;
        System.DateTime midnight = new System.DateTime(now.Year, now.Month, now.Day, startHour, 0, 0);

        now = now.AddSeconds(_remainSec);
        GameUtil.Log("CheckMidnight : _dateTime " + now.ToString() + " _midnight " + midnight.ToString());

        if(now.Ticks < midnight.Ticks)
        {
            GameUtil.Log("_midnight " + midnight);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false when the fire time lies after _startHour on its own day or the day before, and
    /// before that start plus _addEndHour hours. The end may fall on the next day.
    /// </summary>
    bool CheckHour(double _startHour, double _addEndHour, double _remainSec)
    {
        // The window is built on the date of the fire time, not the current date. For
        // CheckHour(21, 11), a fire time of 02:00 moves the start to 21:00 the day before, the end
        // becomes 08:00, and the result is false. A fire time of 09:00 passes. A fire time exactly
        // at the start hour passes, because neither comparison holds.
        System.DateTime now = System.DateTime.Now;
        now = now.AddSeconds(_remainSec);

        System.DateTime startTime = new System.DateTime(now.Year, now.Month, now.Day, (int)_startHour, 0, 0);
        GameUtil.Log("_dateTime " + now + " _start " + startTime);

        // Times earlier than the start hour on the fire day are checked against the window that
        // began the day before.
        if (now.Ticks < startTime.Ticks)
        {
            startTime = startTime.AddDays(-1);
        }
        if (now.Ticks > startTime.Ticks)
        {
            System.DateTime endTime = startTime.AddHours(_addEndHour);
            GameUtil.Log("_endNight " + endTime);
            if (now.Ticks < endTime.Ticks)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Every scheduling path ends here. Non-positive delays and delays rejected by IsAble are
    /// dropped before the platform call.
    /// </summary>
    void AddNotification(int _id, string _title, string _body, int _remainSec, bool _useAppIconBadge)
    {
        if (_remainSec <= 0)
        {
            return;
        }

        //시간 체크
        if (IsAble(_remainSec) == false)
        {
            return;
        }

        GameUtil.Log("AddNotification : " + _id + " [ _remainSec : " + _remainSec + " ][Time : " + new System.TimeSpan(0,0,_remainSec));

        // Multiplying by 1000L keeps the arithmetic in long. For example, 3,000,000 seconds gives
        // 3e9 milliseconds, which would not fit in an int.
        long i64ShowTime = _remainSec * 1000L; //milisecond

        // Fixed payload keys passed to PlatformManager along with the title and body.
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("type", "game");
        param.Add("title", _title);
        param.Add("content", _body);
        param.Add("priority", "max");

        PlatformManager.SetLocalNotification(_id, i64ShowTime, param);

        // The device notification is already scheduled at this point. This only decides whether a
        // badge entry is also kept. A missing plugin instance falls through to the badge check.
        if (BrowndustPluginManager.Instance && (BrowndustPluginManager.Instance.GetSDkVersion() >= _badgeLimitSdk))
        {
            return;
        }

        // Only rows flagged for app icon badges add entries. The reconnection reminders always
        // pass false.
        if (_useAppIconBadge)
        {
            _list.Add(new SimpleNotiInfo(_id, _remainSec));
        }
    }

    /// <summary>
    /// Sorted ascending by delay, then one call per entry to the Android activity, with the delay
    /// clamped at 0 and truncated to int.
    /// </summary>
    void BuildNotification()
    {
        _list.Sort((x, y) => x.GetDelay().CompareTo(y.GetDelay()));

        for (int i = 0; i < _list.Count; ++i)
        {
            SetAndoridBadgeCount(Mathf.Max(0, (int)(_list[i].GetDelay())));
        }
    }

    /// <summary>
    /// Linear scan that returns the first row with a matching index. Returns false when the table
    /// is null or the index is not present.
    /// </summary>
    bool GetUseAppIconBadge(int _notificationIndex)
    {
        List<NotificationBasic> notificationBasicList = NotificationData.GetNotificationBasicItemList();
        if (notificationBasicList != null)
        {
            for (int i = 0, count = notificationBasicList.Count; i < count; ++i)
            {
                if(_notificationIndex == notificationBasicList[i]._index)
                {
                    return notificationBasicList[i].UseAppIconBadge();
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Gets the current activity from the UnityPlayer static field and passes the delay in seconds
    /// to its SetBadgeBroadcast method. When the class or activity is null, it only logs.
    /// </summary>
    void SetAndoridBadgeCount(int _delay)
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (javaClass != null)
        {
            AndroidJavaObject androidJavaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
            // The class handle is released once the activity reference has been read.
            javaClass.Dispose();
            if (androidJavaObject == null)
            {
                Debug.Log("Unity: Init Fail androidJavaObject is null");
            }
            else
            {
                androidJavaObject.Call("SetBadgeBroadcast", _delay);
            }
        }
        else
        {
            Debug.Log("Unity : JavaClassNull");
        }
    }

    /// <summary>
    /// Same activity lookup as SetAndoridBadgeCount, but it calls ClearBadgeBroadcast with no
    /// argument.
    /// </summary>
    void ClearAndoridBadgeCount()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (javaClass != null)
        {
            AndroidJavaObject androidJavaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
            javaClass.Dispose();
            if (androidJavaObject == null)
            {
                Debug.Log("Unity: Init Fail androidJavaObject is null");
            }
            else
            {
                androidJavaObject.Call("ClearBadgeBroadcast");
            }
        }
        else
        {
            Debug.Log("Unity : JavaClassNull");
        }
    }

    /// <summary>
    /// Delay equals the seconds left in today plus a configured number of hours times _hourSec. For
    /// example, 18000 seconds left with 24 hours at 3600 gives 104400. Both reminders still go
    /// through IsAble.
    /// </summary>
    void SetInduceConnectionNoti()
    {
        GameUtil.Log("SetInduceConnectionNot");

        //신규 유저가 두번째 출석체크 보상을 받지 않았을 때
        int addSeconds = 0;
        int remainSeconds = 0;
        // The second-attendance reminder under id 3 is only added when exactly one newbie
        // attendance reward has been claimed.
        if (UserDataManager.UserData.NewbieAttendanceRewardCount == 1)
        {
            addSeconds = GameDefaultData.Data._secondAttendanceHour;
            remainSeconds = GlobalDateManager.GetTodayRemainSeconds() + (addSeconds * GameDefaultData.Data._hourSec);
            AddNotification(3, LocalTextData.GetLocalText(2507), LocalTextData.GetLocalText(2508), remainSeconds, false);
        }

        addSeconds = GameDefaultData.Data._notReconnectionHour;
        remainSeconds = GlobalDateManager.GetTodayRemainSeconds() + (addSeconds * GameDefaultData.Data._hourSec);
        AddNotification(4, LocalTextData.GetLocalText(2509), LocalTextData.GetLocalText(2510), remainSeconds, false);
    }

    /// <summary>
    /// Runs only at levels 6 and 7. Unlike RegNotification, it does not null-check
    /// AppMonitor.instance.
    /// </summary>
    public void AllRegisterInGameAlarm()
    {
        if (AppMonitor.instance.GetCurrentLevel() != 6 && AppMonitor.instance.GetCurrentLevel() != 7)
        {
            return;
        }

        // Stops every coroutine on this component, including earlier alarm coroutines and a
        // pending ProcessLobbyInGameAlarm, before starting new ones.
        StopAllCoroutines();

        List<NotificationBasic> notificationBasicList = NotificationData.GetNotificationBasicItemList();
        if (notificationBasicList != null)
        {
            for (int i = 0, count = notificationBasicList.Count; i < count; ++i)
            {
                SetInGameAlarm(notificationBasicList[i]);
            }
        }
    }

    /// <summary>
    /// Started by name so the waiting coroutine below can also be stopped by StopAllCoroutines.
    /// </summary>
    public void SetLobbyInGameAlarm()
    {
        StartCoroutine("ProcessLobbyInGameAlarm");
    }

    /// <summary>
    /// Public entry point for a single row. Skips calls at level 5 or below, null rows, and types
    /// the player has turned off for in-game alarms.
    /// </summary>
    public void SetInGameAlarm(NotificationBasic _notificationBasic)
    {
        if (AppMonitor.instance.GetCurrentLevel() <= 5)
        {
            return;
        }

        if (_notificationBasic == null)
        {
            return;
        }
        if (GameSettingManager.NotificationSettingInfo.IsAbleInGameAlarm(_notificationBasic._index) == false)
        {
            return;
        }
        ProcessInGameAlarm(_notificationBasic);
    }

    /// <summary>
    /// Polls once per frame until the level passes 5, then re-arms three specific types through
    /// SetInGameAlarm.
    /// </summary>
    IEnumerator ProcessLobbyInGameAlarm()
    {
        while (AppMonitor.instance.GetCurrentLevel() <= 5)
        {
            yield return null;
        }

        SetInGameAlarm(NotificationData.GetNotificationBasic((int)NotificationType.NT_ROULETTE));
        SetInGameAlarm(NotificationData.GetNotificationBasic((int)NotificationType.NT_SPECIAL_MODE_OPEN));
        SetInGameAlarm(NotificationData.GetNotificationBasic((int)NotificationType.NT_DISPOSABLE_MODE_OPEN));
    }

    /// <summary>
    /// Unlike the push version, which schedules one notification per event, this arms a single
    /// alarm for the earliest positive start among special-mode events, minus
    /// _alarmEntryPointSeconds.
    /// </summary>
    IEnumerator ProcessEventDungeonOpen(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;

        //이벤트던전 입장 가능시 알림
        int eventModeMinLimitStage = SpecialModeData.GetEventModeMinLimitCampaignStage();
        if (eventModeMinLimitStage < UserCampaignManager.GetStageNumber(0, 0))
        {
            int minRemainSec = 0;

            List<EventDateData> eventTimeList = EventDateManager.GetAllEventList();
            if (eventTimeList.Count > 0)
            {
                // Starts at int.MaxValue so that the first qualifying start replaces it.
                minRemainSec = int.MaxValue;

                for (int i = 0, count = eventTimeList.Count; i < count; ++i)
                {
                    if (eventTimeList[i].GetEventType() != EventDateManager.EventType.ET_SPECIAL_MODE)
                    {
                        continue;
                    }

                    int impendSec = eventTimeList[i].GetEventStartRemainSec();
                    if (impendSec > 0 && impendSec < minRemainSec)
                    {
                        minRemainSec = impendSec;
                    }
                }
            }
            // When the stage gate fails, remainSec stays 0 and the coroutine exits below.
            remainSec = minRemainSec - _notificationBasic._alarmEntryPointSeconds;
        }

        if (remainSec <= 0)
        {
            yield break;
        }

        // Real-time wait, so Time.timeScale changes don't stretch or shrink it.
        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    IEnumerator ProcessArenaOpen(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;
        if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() < UserCampaignManager.GetStageNumber(0, 0))
        {
            ArenaPhaseInfo info = ArenaManager.GetArenaPhaseInfo();
            if (info == null)
            {
                yield break;
            }

            // Takes the first phase whose start minus the entry point is positive. For example,
            // phases 100 seconds past and 500 seconds ahead with an entry point of 300 give -400,
            // then 200, so the wait is 200. If no phase qualifies, the last non-positive value
            // ends the coroutine.
            for (int i = 0, count = info.PhaseDataList.Count; i < count; ++i)
            {
                remainSec = (int)(info.PhaseDataList[i].GetStartDateTime() - System.DateTime.Now).TotalSeconds - _notificationBasic._alarmEntryPointSeconds;
                if (remainSec > 0)
                {
                    break;
                }
            }
        }

        if (remainSec <= 0)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    /// <summary>
    /// Same deadline math as the NT_DUEL_CLOSE push case, but offset by _alarmEntryPointSeconds.
    /// </summary>
    IEnumerator ProcessDuelClose(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;
        if (DuelModeData.GetData()._duelPlayLimitCampaignStage < UserCampaignManager.GetStageNumber(0, 0)
            && GlobalDateManager.GetDuelWeekState() != TIME_WEEK_STATE.TWS_CLOSE)
        {
            if(GlobalDateManager.GetDuelWeekRemainSeconds() <= _notificationBasic._alarmEntryPointSeconds)
            {
                yield break;
            }
            
            remainSec = GlobalDateManager.GetDuelWeekRemainSeconds() - _notificationBasic._alarmEntryPointSeconds;

        }

        if (remainSec <= 0)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    /// <summary>
    /// Mirrors the new-star duel push case, with the alarm entry point in place of the push entry
    /// point.
    /// </summary>
    IEnumerator ProcessNewStarDuelClose(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;
        if (NewStarDuelData.GetData()._newStarDuelPlayLimitCampaignStage < UserCampaignManager.GetStageNumber(0, 0)
            && GlobalDateManager.GetNewStarDuelWeekRemainSeconds() != 0)
        {
            if (GlobalDateManager.GetNewStarDuelWeekRemainSeconds() <= _notificationBasic._alarmEntryPointSeconds)
            {
                yield break;
            }

            remainSec = GlobalDateManager.GetNewStarDuelWeekRemainSeconds() - _notificationBasic._alarmEntryPointSeconds;

        }

        if (remainSec <= 0)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    /// <summary>
    /// Uses the same within-one-day modulo as the guild war push case, minus the alarm entry point.
    /// </summary>
    IEnumerator ProcessGuildWarClose(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;
        if (GuildManager.IsGuild()
            && GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH
            && GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN)
        {
            int tempRemainSec = GuildWarManager.GetGlobalTypeRemainSec() % GlobalDateManager.DAY_SECONDS;
            if (tempRemainSec <= _notificationBasic._alarmEntryPointSeconds)
            {
                yield break;
            }
            remainSec = tempRemainSec - _notificationBasic._alarmEntryPointSeconds;
        }

        if (remainSec <= 0)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    /// <summary>
    /// Fires _alarmEntryPointSeconds before the world boss time runs out, for players past the
    /// stage limit.
    /// </summary>
    IEnumerator ProcessWorldBossClose(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;
        if (WorldBossData.GetLimitCampaignStage() < UserCampaignManager.GetStageNumber(0, 0))
        {
            if (WorldBossManager.RemainSeconds <= _notificationBasic._alarmEntryPointSeconds)
            {
                yield break;
            }
            remainSec = WorldBossManager.RemainSeconds - _notificationBasic._alarmEntryPointSeconds;
        }

        if (remainSec <= 0)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    /// <summary>
    /// Chooses one alarm for several extracting slots. A slot is skipped when another slot finishes
    /// later but within minTerritoryAlarmCheckSec after it. The smallest remaining time wins. For
    /// example, times of 100, 130 and 500 with a check of 60 skip 100 and alarm at 130.
    /// </summary>
    IEnumerator ProcessTerritoryMiningComplete(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;
        List<TerritoryInvenBasic> territoryInvenBasicList = TerritorialManager.GetTerritoryInvenBasicList();
        if (territoryInvenBasicList == null)
        {
            yield break;
        }

        int minRemainIndex = -1;
        int tempRemainSeconds = int.MaxValue;
        int minTerritoryAlarmCheckSec = NotificationData.GetTerritoryAlarmCheckSeconds();
        for (int i = 0, count = territoryInvenBasicList.Count; i < count; ++i)
        {
            if (territoryInvenBasicList[i] == null)
            {
                continue;
            }
            if (territoryInvenBasicList[i].GetInvenState() != TerritoryInvenState.TIS_EXTRACTION)
            {
                continue;
            }
            int thisRemainSeconds = territoryInvenBasicList[i].GetCompleteSeconds();
            if(thisRemainSeconds <= 0)
            {
                continue;
            }

            bool needToCheck = false;
            for(int j=0; j < count; ++j)
            {
                if (i == j)
                {
                    continue;
                }

                if (territoryInvenBasicList[j] == null)
                {
                    continue;
                }
                if (territoryInvenBasicList[j].GetInvenState() != TerritoryInvenState.TIS_EXTRACTION)
                {
                    continue;
                }
                int targetRemainSeconds = territoryInvenBasicList[j].GetCompleteSeconds();
                if (targetRemainSeconds <= 0)
                {
                    continue;
                }
                // Strictly greater, so two slots finishing at the same second don't suppress each
                // other.
                if (targetRemainSeconds > thisRemainSeconds && (thisRemainSeconds + minTerritoryAlarmCheckSec) > targetRemainSeconds)
                {
                    needToCheck = true;
                }
            }
            if (needToCheck)
            {
                continue;
            }

            if (thisRemainSeconds < tempRemainSeconds)
            {
                minRemainIndex = i;
                tempRemainSeconds = thisRemainSeconds;
            }
        }

        // Completion seconds are read again at the chosen index rather than reusing
        // tempRemainSeconds.
        if(minRemainIndex != -1 && minRemainIndex < territoryInvenBasicList.Count)
        {
            remainSec = territoryInvenBasicList[minRemainIndex].GetCompleteSeconds();
        }

        if (remainSec <= 0)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    /// <summary>
    /// Waits for the next retention reward with no entry-point offset, matching the push roulette
    /// case.
    /// </summary>
    IEnumerator ProcessRoullette(NotificationBasic _notificationBasic)
    {
        int remainSec = 0;
        if (UIBanData.GetUiBanBaicList()._userEventLimitCampaignStage < UserCampaignManager.GetStageNumber(0, 0)
            && UserDataManager.DailyData.GetTimeRetentionCount() > 0)
        {
            remainSec = UserDataManager.DailyData.GetTimeRetentionRemainSeconds();
        }

        if (remainSec <= 0)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(remainSec);

        EventAlarmBasic eventAlarmBasic = new EventAlarmBasic(_notificationBasic._index, EventAlarmType.ET_NOTIFICATION, _notificationBasic._alarmTitleText, _notificationBasic._alarmBodyText);
        if (eventAlarmBasic != null)
        {
            EventAlarmManager.InsertEventAlarmItem(eventAlarmBasic);
        }
    }

    /// <summary>
    /// StopCoroutine with a name stops every coroutine of that name on this component. Stopping
    /// before starting leaves at most one pending alarm per type. The string form of StartCoroutine
    /// passes the row as the single argument. Types with no case start nothing.
    /// </summary>
    void ProcessInGameAlarm(NotificationBasic _notificationBasic)
    {
        NotificationType notificationType = (NotificationType)_notificationBasic._index;
        switch (notificationType)
        {
            case NotificationType.NT_EVENT_DUNGEON_OPEN:
                StopCoroutine("ProcessEventDungeonOpen");
                StartCoroutine("ProcessEventDungeonOpen", _notificationBasic);
                break;
            case NotificationType.NT_ARENA_OPEN_2:
                StopCoroutine("ProcessArenaOpen");
                StartCoroutine("ProcessArenaOpen", _notificationBasic);
                break;
            case NotificationType.NT_DUEL_CLOSE:
                StopCoroutine("ProcessDuelClose");
                StartCoroutine("ProcessDuelClose", _notificationBasic);
                break;
            case NotificationType.NT_NEW_STAR_DUEL_CLOSE:
                StopCoroutine("ProcessNewStarDuelClose");
                StartCoroutine("ProcessNewStarDuelClose", _notificationBasic);
                break;
            case NotificationType.NT_GUILD_WAR_CLOSE:
                StopCoroutine("ProcessGuildWarClose");
                StartCoroutine("ProcessGuildWarClose", _notificationBasic);
                break;
            case NotificationType.NT_WORLD_BOSS_CLOSE:
                StopCoroutine("ProcessWorldBossClose");
                StartCoroutine("ProcessWorldBossClose", _notificationBasic);
                break;
            case NotificationType.NT_TERRITORY_MINING_COMPLETE:
                StopCoroutine("ProcessTerritoryMiningComplete");
                StartCoroutine("ProcessTerritoryMiningComplete", _notificationBasic);
                break;
            case NotificationType.NT_ROULETTE:
                StopCoroutine("ProcessRoullette");
                StartCoroutine("ProcessRoullette", _notificationBasic);
                break;
        }
    }

    /// <summary>
    /// Stops only the pending in-session alarm for that type. Scheduled device notifications are
    /// not touched.
    /// </summary>
    public void ClearInGameAlarm(int _index)
    {
        NotificationType notificationType = (NotificationType)_index;
        switch (notificationType)
        {
            case NotificationType.NT_EVENT_DUNGEON_OPEN:
                StopCoroutine("ProcessEventDungeonOpen");
                break;
            case NotificationType.NT_ARENA_OPEN_2:
                StopCoroutine("ProcessArenaOpen");
                break;
            case NotificationType.NT_DUEL_CLOSE:
                StopCoroutine("ProcessDuelClose");
                break;
            case NotificationType.NT_NEW_STAR_DUEL_CLOSE:
                StopCoroutine("ProcessNewStarDuelClose");
                break;
            case NotificationType.NT_GUILD_WAR_CLOSE:
                StopCoroutine("ProcessGuildWarClose");
                break;
            case NotificationType.NT_WORLD_BOSS_CLOSE:
                StopCoroutine("ProcessWorldBossClose");
                break;
            case NotificationType.NT_TERRITORY_MINING_COMPLETE:
                StopCoroutine("ProcessTerritoryMiningComplete");
                break;
            case NotificationType.NT_ROULETTE:
                StopCoroutine("ProcessRoullette");
                break;
        }
    }
}
