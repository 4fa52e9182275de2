/*
 * Holds each notification's push and in-game alarm states in memory, keyed by notification index.
 * It persists them in PlayerPrefs as a comma-separated string under a key that includes the
 * notification settings version. Values are integers compared against NotificationValueType ON,
 * OFF and NDVT_NOT_USE; the last marks a channel that switching never changes. Getters report
 * NDVT_NOT_USE for unknown indices, and the all-check methods drive the list's master toggles.
 */
using System.Collections.Generic;

public class NotificationSettingInfo
{
    private Dictionary<int, NotificationSettingData> _notificationDataTable = new Dictionary<int, NotificationSettingData>();

    public NotificationSettingInfo()
    {
    }

    public void SaveData()
    {
        string split = ",";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        var enumerator = _notificationDataTable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Each entry adds three fields and a trailing comma, so index 3 with push 1 and alarm
            // 2 gives "3,1,2,".
            sb.Append(System.Convert.ToString(enumerator.Current.Key)).Append(split)
                .Append(System.Convert.ToString(enumerator.Current.Value._pushValue)).Append(split)
                .Append(System.Convert.ToString(enumerator.Current.Value._inGameAlarmValue)).Append(split);
        }
        // A different settings version means a different key, so data saved under another version
        // is not read back.
        UnityEngine.PlayerPrefs.SetString("_notiSettingInfo_" + NotificationData.GetNotificationSettingVersion().ToString(), sb.ToString());
        GameUtil.LogWarning("_notiSettingInfo_::SaveData " + sb.ToString());
    }

    public void LoadData()
    {
        string prefsKey = "_notiSettingInfo_";
        string str = UnityEngine.PlayerPrefs.GetString(prefsKey + NotificationData.GetNotificationSettingVersion().ToString());
        if (string.IsNullOrEmpty(str))
            return;
        // Empty fields, including the one after the trailing comma, are dropped, so the triplet
        // check below sees only real fields.
        string[] strArr = str.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (strArr.Length == 0)
            return;
        // A field count that is not a multiple of three, such as "3,1,2,5,1", stops loading at
        // once. Indices not yet in the table then get defaults, and the result is saved again. A
        // field that is not a number makes Convert.ToInt32 throw, and nothing here catches it.
        if ((strArr.Length) % 3 != 0)
        {
            SetDefaultValue();
            GameSettingManager.SaveNotificationUserDataPrefs();
            return;
        }

        int index = 0;
        while (index < strArr.Length)
        {
            int notifyIndex = System.Convert.ToInt32(strArr[index++]);
            // An index already in the table, or repeated in the string, keeps its first value, and
            // its two value fields are skipped.
            if (_notificationDataTable.ContainsKey(notifyIndex))
            {
                index += 2;
                continue;
            }
            _notificationDataTable.Add(notifyIndex, new NotificationSettingData(System.Convert.ToInt32(strArr[index++]), System.Convert.ToInt32(strArr[index++])));
        }
        GameUtil.LogWarning("_notiSettingInfo_::LoadData " + str);
    }

    public void SwitchPushValue(int _index, int _fixedValue = 0)
    {
        if (_notificationDataTable.ContainsKey(_index) == false)
            return;
        // A channel marked NDVT_NOT_USE is neither toggled nor forced.
        if (_notificationDataTable[_index]._pushValue == (int)NotificationValueType.NDVT_NOT_USE)
            return;
        // Any _fixedValue other than NDVT_NOT_USE is written as given; only NDVT_NOT_USE as
        // _fixedValue selects the ON/OFF toggle below.
        if (_fixedValue != (int)NotificationValueType.NDVT_NOT_USE)
        {
            _notificationDataTable[_index]._pushValue = _fixedValue;
            return;
        }

        if (_notificationDataTable[_index]._pushValue == (int)NotificationValueType.NDVT_ON)
        {
            _notificationDataTable[_index]._pushValue = (int)NotificationValueType.NDVT_OFF;
        }
        else if (_notificationDataTable[_index]._pushValue == (int)NotificationValueType.NDVT_OFF)
        {
            _notificationDataTable[_index]._pushValue = (int)NotificationValueType.NDVT_ON;
        }
    }

    /// <summary>
    /// Unknown indices read as NDVT_NOT_USE, which the rows show as a placeholder.
    /// </summary>
    public int GetPushValue(int _index)
    {
        if (_notificationDataTable.ContainsKey(_index))
            return _notificationDataTable[_index]._pushValue;
        return (int)NotificationValueType.NDVT_NOT_USE;
    }

    public void SwitchInGameAlarmValue(int _index, int _fixedValue = 0)
    {
        if (_notificationDataTable.ContainsKey(_index) == false)
            return;
        if (_notificationDataTable[_index]._inGameAlarmValue == (int)NotificationValueType.NDVT_NOT_USE)
            return;
        if (_fixedValue != (int)NotificationValueType.NDVT_NOT_USE)
        {
            _notificationDataTable[_index]._inGameAlarmValue = _fixedValue;
            return;
        }

        if (_notificationDataTable[_index]._inGameAlarmValue == (int)NotificationValueType.NDVT_ON)
        {
            _notificationDataTable[_index]._inGameAlarmValue = (int)NotificationValueType.NDVT_OFF;
            // Only the toggle path updates the active alarm through NotificationManager; a forced
            // value is stored without that call.
            if (NotificationManager.instance != null)
                NotificationManager.instance.ClearInGameAlarm(_index);
        }
        else if (_notificationDataTable[_index]._inGameAlarmValue == (int)NotificationValueType.NDVT_OFF)
        {
            _notificationDataTable[_index]._inGameAlarmValue = (int)NotificationValueType.NDVT_ON;
            if (NotificationManager.instance != null)
                NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic(_index));
        }
    }

    public int GetInGameAlarmValue(int _index)
    {
        if (_notificationDataTable.ContainsKey(_index))
            return _notificationDataTable[_index]._inGameAlarmValue;
        return (int)NotificationValueType.NDVT_NOT_USE;
    }

    public bool IsAblePush(int _index)
    {
        NotificationSettingData data = null;
        if (_notificationDataTable.TryGetValue(_index, out data))
        {
            // Only NDVT_ON counts as enabled; NDVT_NOT_USE and any other value count as disabled.
            return (data._pushValue == (int)NotificationValueType.NDVT_ON) ? true : false;
        }
        return false;
    }

    public bool IsAbleInGameAlarm(int _index)
    {
        NotificationSettingData data = null;
        if (_notificationDataTable.TryGetValue(_index, out data))
        {
            return (data._inGameAlarmValue == (int)NotificationValueType.NDVT_ON) ? true : false;
        }
        return false;
    }

    public bool IsPushOnAllCheck()
    {
        var enumerator = _notificationDataTable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Only an NDVT_OFF entry makes this false, so an empty table, or one holding only
            // NDVT_ON and NDVT_NOT_USE values, reports true.
            if (enumerator.Current.Value._pushValue == (int)NotificationValueType.NDVT_OFF)
                return false;
        }
        return true;
    }

    public bool IsInGameAlarmOnAllCheck()
    {
        var enumerator = _notificationDataTable.GetEnumerator();
        while (enumerator.MoveNext())
        {

            if (enumerator.Current.Value._inGameAlarmValue == (int)NotificationValueType.NDVT_OFF)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Adds defaults from the notification definitions for indices not yet present, leaving loaded
    /// values as they are; a null definition list adds nothing.
    /// </summary>
    public void SetDefaultValue()
    {
        List<NotificationBasic> basics = NotificationData.GetNotificationBasicItemList();
        if (basics != null)
        {
            for (int i = 0, max = basics.Count; i < max; ++i)
            {
                int notifyIndex = basics[i]._index;
                if (_notificationDataTable.ContainsKey(notifyIndex))
                    continue;
                GameUtil.LogWarning("SetDefaultValue _index : " + notifyIndex + " PushDefaultValue : " + (NotificationValueType)basics[i]._pushDefaultValue
                + " AlarmDefaultValue : " + (NotificationValueType)basics[i]._alarmDefaultValue);
                _notificationDataTable.Add(notifyIndex, new NotificationSettingData(basics[i]._pushDefaultValue, basics[i]._alarmDefaultValue));
            }
        }
    }
}
