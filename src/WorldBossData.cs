/*
 * Static, lazily loaded cache of world boss tables read through XmlManager. Every getter first
 * calls LoadXML, which loads the basic and type lists once and keeps the reward list matched to
 * the boss in WorldBossManager.BossInfo, reloading it when that code changes. The point refresh
 * list is keyed by a code passed in and loaded on request. ReGameInit clears the cached tables so
 * the next call reloads them, and the last training boss code is kept in PlayerPrefs per user.
 * When a table is missing, getters log and return a fixed fallback.
 */
using UnityEngine;
using System.Collections.Generic;

public static class WorldBossData
{
    const int MAX_GROUP_USER = 1000;

    static WorldBossBasicList _worldBossBasicList;
    static WorldBossTypeBasicList _worldBossTypeBasicList;
    static WorldBossRewardBasicList _worldBossRewardBasicList;
    static WorldBossPointRefreshBasicList _worldBossPointRefreshBasicList;

    static bool _isLoadePrabs;
    static int _lastTrainingBossCode;

    public static void ReGameInit()
    {
        _worldBossBasicList = null;
        _worldBossTypeBasicList = null;
        _worldBossRewardBasicList = null;
        _worldBossPointRefreshBasicList = null;
        _isLoadePrabs = false;

        // Also resets the cached training code; with the flag false, the next read comes from
        // PlayerPrefs again.
        _lastTrainingBossCode = 0;
    }

    public static int GetBossLevel(int _bossLevelConst)
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            // Uses only the boss's max health, not the loaded table: integer division, so
            // 1,000,000 health with a constant of 30,000 gives level 33; a zero constant throws
            // DivideByZeroException.
            return (WorldBossManager.BossInfo.MaxHealth / _bossLevelConst);
        }

        GameUtil.Log("WorldBossData - GetLimitCampaignStage _worldBossModeDataBasic is null");
        return 1;
    }

    public static bool IsRequireStar(int _star)
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            // Returns true when the table is missing, so a failed load does not block entry.
            return (_star >= _worldBossBasicList._requireCharStar);
        }

        GameUtil.Log("WorldBossData - IsRequireStar _worldBossModeDataBasic is null");
        return true;
    }

    public static WorldBossBasicList GetWorldBossBasicList()
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            return _worldBossBasicList;
        }

        GameUtil.Log("WorldBossData - GetWorldBossOpen _worldBossModeDataBasic is null");
        return null;
    }

    public static int GetRequireStar()
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            return _worldBossBasicList._requireCharStar;
        }

        GameUtil.Log("WorldBossData - GetRequireStar _worldBossModeDataBasic is null");
        return -1;
    }

    public static int GetLimitCampaignStage()
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            return _worldBossBasicList._openCampaignStageNum;
        }

        GameUtil.Log("WorldBossData - GetLimitCampaignStage _worldBossModeDataBasic is null");
        return 9999;
    }

    public static int GetLimitBattleRound(int _bossCode)
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            // Linear search by _bossCode; -1 comes back both when the code is absent and when the
            // table is missing, so callers cannot tell these apart.
            for (int i = 0; i < _worldBossBasicList._itemList.Count; ++i)
            {
                if (_worldBossBasicList._itemList[i]._bossCode == _bossCode)
                {
                    return _worldBossBasicList._itemList[i]._endRoundLimit;
                }
            }

            GameUtil.Log("WorldBossData - GetLimitBattleRound Not Find WorldBossBasic _bossCode : " + _bossCode);
            return -1;
        }

        GameUtil.Log("WorldBossData - GetLimitBattleRound _worldBossModeDataBasic is null");
        return -1;
    }

    public static WorldBossBasic GetWorldBossBasic(int _code)
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            return _worldBossBasicList.GetWorldBossBasic(_code);
        }

        GameUtil.Log("WorldBossData - GetWorldBossBasic _worldBossBasicList is null");
        return null;
    }

    public static WorldBossBasic GetWorldBossBasicByCharCode(int _charCode)
    {
        LoadXML();

        if(_worldBossBasicList != null)
        {
            // Returns the first entry whose character code matches; a miss is logged as a warning
            // rather than a plain log.
            for(int i = 0, iMax = _worldBossBasicList._itemList.Count; i < iMax; ++i)
            {
                if(_worldBossBasicList._itemList[i]._bossCharCode == _charCode)
                {
                    return _worldBossBasicList._itemList[i];
                }
            }

            GameUtil.LogWarning("WorldBossData - GetWorldBossBasicByCharCode Not Found CharCode " + _charCode);
            return null;
        }

        GameUtil.Log("WorldBossData - GetWorldBossBasicByCharCode _worldBossBasicList is null");
        return null;
    }

    public static WorldBossBasic GetWorldBossBasicByArray(int _arrayIndex)
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            // The index is zero-based, unlike the one-based type and group lookups below.
            if(_arrayIndex < 0 || _arrayIndex >= _worldBossBasicList._itemList.Count)
            {
                GameUtil.Log("WorldBossData - GetWorldBossBasicByArray Out of Range ArrayIndex : " + _arrayIndex);
                return null;
            }

            return _worldBossBasicList._itemList[_arrayIndex];
        }

        GameUtil.Log("WorldBossData - GetWorldBossBasicByArray _worldBossBasicList is null");
        return null;
    }

    public static int GetWorldBossBasicCount()
    {
        LoadXML();

        if (_worldBossBasicList != null)
        {
            return _worldBossBasicList._itemList.Count;
        }

        GameUtil.Log("WorldBossData - GetWorldBossBasicCount _worldBossBasicList is null");
        // -1 lets callers tell a missing table from an empty one, which returns 0.
        return -1;
    }

    public static WorldBossTypeBasic GetWorldBossTypeBasic(int _type)
    {
        LoadXML();

        if (_worldBossTypeBasicList != null)
        {
            // Types are one-based: type 1 maps to index 0 and type Count to the last entry; zero
            // and negatives are rejected.
            if (_type <= 0 || _type > _worldBossTypeBasicList._itemList.Count)
            {
                GameUtil.Log("WorldBossData - GetWorldBossTypeBasic Invaild Type : " + _type);
                return null;
            }

            return _worldBossTypeBasicList._itemList[_type - 1];
        }

        GameUtil.Log("WorldBossData - GetWorldBossTypeBasic _worldBossTypeBasicList is null");
        return null;
    }

    public static WorldBossRewardBasicList GetWorldBossRewardBasicList()
    {
        LoadXML();

        if (_worldBossRewardBasicList != null)
        {
            return _worldBossRewardBasicList;
        }

        GameUtil.Log("WorldBossData - GetWorldBossRewardBasicList _worldBossRewardBasicList is null");
        return null;
    }

    public static WorldBossGroupRewardBasic GetWorldBossGroupRewardBasic(int _group)
    {
        LoadXML();

        if (_worldBossRewardBasicList != null)
        {
            if (_group < 1)
            {
                GameUtil.Log("WorldBossData - GetWorldBossGroupRewardBasic Out Of Range // Group : " + _group);
                return null;
            }

            // Groups above the table clamp to the last entry: with 5 entries, group 8 reads index
            // 4.
            if (_group > _worldBossRewardBasicList._itemList.Count)
            {               
                _group = _worldBossRewardBasicList._itemList.Count;
            }

            return _worldBossRewardBasicList._itemList[_group - 1];
        }

        GameUtil.Log("WorldBossData - GetWorldBossRewardBasicList _worldBossRewardBasicList is null");
        return null;
    }

    public static string GetWorldBossGroupText(int _group)
    {
        LoadXML();

        if (_worldBossRewardBasicList != null)
        {
            if (_group < 1)
            {
                GameUtil.Log("WorldBossData - GetWorldBossGroupRewardBasic Out Of Range // Group : " + _group);
                return null;
            }

            // Group Count and above both read the last entry, matching the clamp above; below 1
            // returns null, but a missing table returns an empty string.
            if (_group >= _worldBossRewardBasicList._itemList.Count)
            {
                return _worldBossRewardBasicList._itemList[_worldBossRewardBasicList._itemList.Count -1]._groupNameText;
            }

            return _worldBossRewardBasicList._itemList[_group - 1]._groupNameText;
        }

        GameUtil.Log("WorldBossData - GetWorldBossGroupText _worldBossRewardBasicList is null");
        return string.Empty;
    }

    public static int GetNextGradeScore(int _totalPoint)
    {
        LoadXML();

        if (_worldBossRewardBasicList != null)
        {
            // The grade is total / _gradeConst: with a constant of 1000 and a limit of 10, 2350
            // points is grade 2 and 650 more reach the next; from 10000 points up the result is 0.
            int gradePrev = _totalPoint / _worldBossRewardBasicList._gradeConst;

            if (gradePrev >= _worldBossRewardBasicList._gradeLimit)
            {
                return 0; // 최대
            }

            return Mathf.Max(0, _worldBossRewardBasicList._gradeConst - (_totalPoint % _worldBossRewardBasicList._gradeConst)); 
        }

        GameUtil.Log("WorldBossData - GetNextGradeScore _worldBossRewardBasicList is null");
        return -1;
    }

    public static int GetTotalScoreGrade(int _totalPoint)
    {
        LoadXML();

        if (_worldBossRewardBasicList != null)
        {
            int gradePrev = _totalPoint / _worldBossRewardBasicList._gradeConst;

            // Caps at _gradeLimit: with the same table, 15000 points gives 10 rather than 15.
            if (gradePrev > _worldBossRewardBasicList._gradeLimit)
            {
                return _worldBossRewardBasicList._gradeLimit; // 최대
            }

            return gradePrev; 
        }

        GameUtil.Log("WorldBossData - GetTotalScoreGrade _worldBossRewardBasicList is null");
        return -1;
    }

    private static void LoadXML()
    {
        if (_worldBossBasicList == null)
        {
            _worldBossBasicList = XmlManager.LoadXML("WorldBossBasicList", typeof(WorldBossBasicList)) as WorldBossBasicList;
            _worldBossBasicList.SetLocalText();
        }

        if (_worldBossTypeBasicList == null)
        {
            _worldBossTypeBasicList = XmlManager.LoadXML("WorldBossTypeBasicList", typeof(WorldBossTypeBasicList)) as WorldBossTypeBasicList;
            _worldBossTypeBasicList.SetLocalText();
        }

        // Read on every call, so every getter above also checks that the reward list belongs to
        // the current boss.
        int bossCode = WorldBossManager.BossInfo.BossCode;

        if (_worldBossRewardBasicList == null)
        {
            LoadXMLRewardBasic(bossCode);
        }
        else if (_worldBossRewardBasicList._bossCode != bossCode)
        {
            // A change of boss drops the old list before reloading; for a code of zero or less it
            // stays null, since LoadXMLRewardBasic returns early.
            _worldBossRewardBasicList = null;

            LoadXMLRewardBasic(bossCode);
        }
    }

    private static void LoadXMLRewardBasic(int _bossCode)
    {
        // Zero or negative codes load nothing, leaving _worldBossRewardBasicList as it was.
        if (_bossCode <= 0) return;

        GameUtil.Log("WorldBossData - LoadXMLRewardBasic FileName : " + string.Format("WorldBossRewardBasicList{0}", _bossCode));
        // The file name appends the code, so boss 3 reads "WorldBossRewardBasicList3".
        _worldBossRewardBasicList = XmlManager.LoadXML(string.Format("WorldBossRewardBasicList{0}", _bossCode), typeof(WorldBossRewardBasicList)) as WorldBossRewardBasicList;

        // Stamps the code on the loaded list so LoadXML can detect a later change of boss.
        _worldBossRewardBasicList._bossCode = _bossCode;       
        _worldBossRewardBasicList.SetLocalText();
    }

    private static void LoadXMLPointRefreshBasic(int _bossCode)
    {
        // A non-positive code returns before the mismatch check, so any list cached for an earlier
        // boss stays and is returned by GetWorldBossPointRefreshBasicList.
        if(_bossCode <= 0)
        {
            GameUtil.Log("WorldBossData - WorldBossPointRefreshBasicList : BossCode is Zero");
            return;
        }

        if(_worldBossPointRefreshBasicList != null && _worldBossPointRefreshBasicList._bossCode != _bossCode)
        {
            _worldBossPointRefreshBasicList = null;
        }

        if (_worldBossPointRefreshBasicList == null)
        {
            _worldBossPointRefreshBasicList = XmlManager.LoadXML(string.Format("WorldBossPointRefreshBasicList{0}", _bossCode), typeof(WorldBossPointRefreshBasicList)) as WorldBossPointRefreshBasicList;

            _worldBossPointRefreshBasicList.SetBossCode(_bossCode);
            // The item list is reversed once, right after loading, and the cached list keeps that
            // order for all later callers.
            _worldBossPointRefreshBasicList._itemList.Reverse();
        }
    }

    public static List<WorldBossPointRefreshBasic> GetWorldBossPointRefreshBasicList(int _bossCode)
    {
        LoadXMLPointRefreshBasic(_bossCode);

        // The cached list itself is returned, so callers share its reversed order.
        if(_worldBossPointRefreshBasicList == null)
        {
            return null;
        }

        return _worldBossPointRefreshBasicList._itemList;
    }

    public static bool IsCheckRewardAble()
    {
        List<WorldBossPointRefreshBasic> _list = GetWorldBossPointRefreshBasicList(WorldBossManager.BossInfo.BossCode);

        if(_list == null)
        {
            return false;
        }

        // Looks for the next unclaimed reward: after 2 claims it wants the entry with _index 3,
        // and reports true once TopPoint reaches its _point. Matching by _index means the reversed
        // order does not matter.
        int rewardIndex = WorldBossManager.UserInfo.PointRewardCount + 1;
        for (int i = 0, iMax = _list.Count; i < iMax; ++i)
        {
            if(_list[i]._index == rewardIndex && _list[i]._point <= WorldBossManager.UserInfo.TopPoint)
            {
                return true;
            }
        }

        return false;
    }

    public static int GetLastTrainingBossCode()
    {
        if (_isLoadePrabs == false)
        {
            // The key ends in the user index, so each account on the device has its own value; a
            // missing key reads as 0.
            _lastTrainingBossCode = PlayerPrefs.GetInt("_LoadLastTrainingBossCode_" + UserDataManager.UserData.GetUserIndex().ToString());
        }

        return _lastTrainingBossCode;
    }

    public static void SavelastTrainingBossCode(int _bossCode)
    {
        // Writes PlayerPrefs only when the code differs from the cached value.
        if (_lastTrainingBossCode != _bossCode)
        {
            _lastTrainingBossCode = _bossCode;

            PlayerPrefs.SetInt("_LoadLastTrainingBossCode_" + UserDataManager.UserData.GetUserIndex().ToString(), _lastTrainingBossCode);
        }
    }
}
