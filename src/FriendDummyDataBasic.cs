/*
 * Keeps placeholder friend rows from the "FriendDummyBasicList" XML and tracks a leader cooldown
 * for each row. On load, SetDummy builds each row's leader battle data, localizes its name and
 * restores its cooldown from PlayerPrefs. The PlayerPrefs key joins the user index, "_dummyFriend"
 * and the row code. Using a row saves a zero count with the current time. IsUseMerc reports the
 * row usable once more seconds than FriendInfoData's _dummyCoolTime have passed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class FriendDummyBasic
{
    public uint _code;
    public int _nameCode;
    public string _name;
    public int _charCode;
    public int _charLevel;
    public uint _minUserLevel;
    public uint _maxUserLevel;
    public int _goldValue;
    public int _slot1;
    public int _slot2;

    private uint _useLeaderSeconds; 

    public SimpleBattleData LeaderChar{ set; get;}
    
    private long _friendCharUseSecondsCheckTicks;

    public void SetDummy()
    {
        LeaderChar = new SimpleBattleData(_charCode, (short)_charLevel, 0, _slot1, _slot2, 0, 0, 0, 0, 0, 0, false, _code, 0);
        _name = LocalTextData.GetLocalText(_nameCode);
        LoadUseLeaderSeconds();
    }

    /// <summary>
    /// Adds the whole seconds elapsed since the saved tick checkpoint to the stored seconds.
    /// </summary>
    public long GetUseLeaderSeconds()
    {
        ulong currentSeconds = _useLeaderSeconds;
        DateTime now = DateTime.Now;
        currentSeconds += (ulong)((now.Ticks - _friendCharUseSecondsCheckTicks) / TimeSpan.TicksPerSecond);

        return (long)currentSeconds;
    }

    /// <summary>
    /// The stored value has the form "seconds,ticks,", and the trailing empty field is ignored.
    /// With no stored value the count starts at cooldown + 1, so a row that was never used is
    /// usable at once.
    /// </summary>
    public void LoadUseLeaderSeconds()
    {
        string dataString;
        uint userIndex = UserDataManager.UserData.GetUserIndex();
        dataString = PlayerPrefs.GetString(userIndex.ToString() + "_dummyFriend" + _code.ToString());

        if (dataString == null || dataString == string.Empty)
        {
            _useLeaderSeconds = (uint)FriendInfoData.Data._dummyCoolTime + 1;
            _friendCharUseSecondsCheckTicks = DateTime.Now.Ticks;
            return;
        }

        string[] datas = dataString.Split(',');
        int iIter = 0;

        _useLeaderSeconds = Convert.ToUInt32(datas[iIter++]);
        _friendCharUseSecondsCheckTicks = Convert.ToInt64(datas[iIter++]);
    }

    public void SaveUseLeaderSeconds()
    {
        _useLeaderSeconds = 0;
        _friendCharUseSecondsCheckTicks = DateTime.Now.Ticks;

        string combinerString = ",";
        string resultString = string.Empty;

        resultString += _useLeaderSeconds.ToString() + combinerString;
        resultString += _friendCharUseSecondsCheckTicks.ToString() + combinerString;

        PlayerPrefs.SetString(UserDataManager.UserData.GetUserIndex().ToString() + "_dummyFriend" + _code.ToString(), resultString);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// With a cooldown of 600, a row saved at time T is usable from T+601 s; at exactly 600 s it is
    /// still locked.
    /// </summary>
    public bool IsUseMerc()
    {
        return (FriendInfoData.Data._dummyCoolTime - (int)GetUseLeaderSeconds() < 0);
    }

    /// <summary>
    /// Writes cooldown + 1 with the current time, which makes the row usable at once and keeps it
    /// that way across restarts.
    /// </summary>
    public void LockRelease()
    {
        _useLeaderSeconds = (uint)FriendInfoData.Data._dummyCoolTime + 1;
        _friendCharUseSecondsCheckTicks = DateTime.Now.Ticks;

        string combinerString = ",";
        string resultString = string.Empty;

        resultString += _useLeaderSeconds.ToString() + combinerString;
        resultString += _friendCharUseSecondsCheckTicks.ToString() + combinerString;

        PlayerPrefs.SetString(UserDataManager.UserData.GetUserIndex().ToString() + "_dummyFriend" + _code.ToString(), resultString);
        PlayerPrefs.Save();
    }
}


public class FriendDummyBasicList
{
    [XmlElement(Type = typeof(FriendDummyBasic))]
    public List<FriendDummyBasic> _itemList;

    public void SetDummyList()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i].SetDummy();
        }
    }
}

public static class FriendDummyData
{
    private static FriendDummyBasicList _friendDummyBasicList;
    public static void ReGameInit()
    {
        _friendDummyBasicList = null;
    }

    private static void LoadXML()
    {
        if (_friendDummyBasicList == null)
        {
            _friendDummyBasicList = XmlManager.LoadXML("FriendDummyBasicList", typeof(FriendDummyBasicList)) as FriendDummyBasicList;
            _friendDummyBasicList.SetDummyList();
        }
    }

    /// <summary>
    /// Returns a new list of rows whose inclusive level range contains the user level.
    /// </summary>
    public static List<FriendDummyBasic> GetFriendDummyList()
    {
        LoadXML();

        List<FriendDummyBasic> list = new List<FriendDummyBasic>();

        uint userLevel = (uint)UserDataManager.UserData.GetLevel();

        for(int i =0; i < _friendDummyBasicList._itemList.Count; i++)
        {
            if(_friendDummyBasicList._itemList[i]._minUserLevel <= userLevel
                && _friendDummyBasicList._itemList[i]._maxUserLevel >= userLevel)
            {
                list.Add(_friendDummyBasicList._itemList[i]);
            }
        }
        return list;
    }

    public static FriendDummyBasic GetDummyBasicByCode(uint _code)
    {
        LoadXML();

        for (int i = 0; i < _friendDummyBasicList._itemList.Count; i++)
        {
            if(_friendDummyBasicList._itemList[i]._code == _code)
            {
                return _friendDummyBasicList._itemList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Starts the cooldown of the first row with this code; a code with no row only logs.
    /// </summary>
    public static void UseDummyFriendByCode(ulong _code)
    {
        LoadXML();

        for (int i = 0; i < _friendDummyBasicList._itemList.Count; i++)
        {
            if (_friendDummyBasicList._itemList[i]._code == _code)
            {
                _friendDummyBasicList._itemList[i].SaveUseLeaderSeconds();
                return;
            }
        }

        GameUtil.Log("NotSave");
    }
}
