/*
 * Shows one raid dungeon at one difficulty level: a success reward box, a fail reward box and the
 * enemy characters from every wave. Awake creates the two reward icons once, under their anchor
 * transforms. SetLevel must run before SetInfo, as the hunt info window's OnSelect does, because
 * both refresh steps read _currentDungeonLevel. SetInfo stores the battle record, then refreshes
 * the reward icons and the enemy list. Reward icons are given this object as their event trigger,
 * and OnSelectTrigger opens a card viewer when a received index equals either reward box code of
 * the current level.
 */
using UnityEngine;

using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidHuntInfoContain
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PartyRaidHuntInfoContain : MonoBehaviour
{	
    public Transform _transformSuccessRewardIcon;
    public Transform _transformFailRewardIcon;
    public GameObject _objectCharIconList;
    
    /// <summary>
    /// Level 1 is used until SetLevel is called; the value goes straight into the per-level lookups
    /// of the battle record.
    /// </summary>
    int _currentDungeonLevel = 1;
    
    GameObject _objectSuccessRewardIcon;
    GameObject _objectFailRewardIcon;
    PartyRaidBattleBasic _partyRaidBattleBasic;
    /// <summary>
    /// One list instance is reused: it is cleared on each refresh, and that same object is handed
    /// to the character icon list.
    /// </summary>
    List<PartyRaidEnemyCharSortData> _enemyCharDataList = new List<PartyRaidEnemyCharSortData>();
    
    void Awake()
    {
        Transform _tfItemIcon = null;
        // Setting Transform.parent keeps the world transform, so local scale and position are
        // reset afterwards to seat the icon exactly on its anchor.
        _objectSuccessRewardIcon = Object.Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        _tfItemIcon = _objectSuccessRewardIcon.transform;
        _tfItemIcon.parent = _transformSuccessRewardIcon;
        _tfItemIcon.localScale = Vector3.one;
        _tfItemIcon.localPosition = Vector3.zero;
        
        _objectFailRewardIcon = Object.Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        _tfItemIcon = _objectFailRewardIcon.transform;
        _tfItemIcon.parent = _transformFailRewardIcon;
        _tfItemIcon.localScale = Vector3.one;
        _tfItemIcon.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Private, but reached by name through SendMessage from the hunt info window.
    /// </summary>
    private void SetLevel(int _level)
    {
        _currentDungeonLevel = _level;
    }
    /// <summary>
    /// Both steps read the stored record and the current level, so the record must be stored first.
    /// </summary>
    void SetInfo(PartyRaidBattleBasic _basic)
    {
        _partyRaidBattleBasic = _basic;
        SetRewardIcon();
        SetEnemyDeck();
    }
    void SetEnemyDeck()
    {
        _enemyCharDataList.Clear();
        // Waves are numbered from 1 up to and including maxWave; if maxWave is 0 or less, the loop
        // does nothing and an empty list is still sent.
        int maxWave = _partyRaidBattleBasic.GetMaxWaveCount(_currentDungeonLevel);
        for (int i = 1; i <= maxWave; ++i)
        {
            int deckIndex = _partyRaidBattleBasic.GetDeckIndex(i,_currentDungeonLevel);
            List<BattleDeckCharBasic> deck = BattleDeckData.GetBattleDeckCharList(deckIndex);
            // A wave with no deck data is skipped, and the rest of the waves are still collected.
            if (deck == null)
                continue;
            
            for (int j = 0, count = deck.Count; j < count; ++j)
            {
                _enemyCharDataList.Add(new PartyRaidEnemyCharSortData(deck[j]._code, deck[j]._level));
            }
        }
        
        // Bosses come first, then descending character code; for example, non-boss 3, boss 7 and
        // non-boss 5 end up as 7, 5, 3. List.Sort is not stable, so entries with equal codes may
        // come out in any order.
        _enemyCharDataList.Sort((x, y) =>
        {
            if (x._isBoss && !y._isBoss)
                return -1;
            if (!x._isBoss && y._isBoss)
                return 1;
                
            return y._charData._code.CompareTo(x._charData._code);
        });
        
        // SendMessage invokes Initialize on every component of the target and passes the list
        // object itself.
        _objectCharIconList.SendMessage("Initialize", _enemyCharDataList);
    }
    void SetRewardIcon()
    {
        // With no data for this level, both reward icons are hidden and nothing else is changed.
        PartyRaidBattleLevelBasic levelBasic = _partyRaidBattleBasic.GetPartyRaidBattleLevelBasic(_currentDungeonLevel);
        if (levelBasic == null)
        {
            _objectFailRewardIcon.SetActive(false);
            _objectSuccessRewardIcon.SetActive(false);
            return;
        }
        
        RandomBoxBasic successReward = RandomBoxData.GetRandomBoxBasic(levelBasic._successRandomBoxCode);
        if (successReward == null)
        {
            _objectSuccessRewardIcon.SetActive(false);
        }
        else
        {
            _objectSuccessRewardIcon.SetActive(true);
            _objectSuccessRewardIcon.SendMessage("SetRandomBoxBasic", successReward);
            // This object becomes the icon's event trigger, so the icon can message it back.
            _objectSuccessRewardIcon.SendMessage("SetEventTrigger", gameObject);
            // The box index is cast to uint before it is sent to the icon.
            _objectSuccessRewardIcon.SendMessage("SetUniqueIndex", (uint)successReward._index);
        }

        RandomBoxBasic failReward = RandomBoxData.GetRandomBoxBasic(levelBasic._failRandomBoxCode);
        if (failReward == null)
        {
            _objectFailRewardIcon.SetActive(false);
        }
        else
        {
            _objectFailRewardIcon.SetActive(true);
            _objectFailRewardIcon.SendMessage("SetRandomBoxBasic", failReward);
            _objectFailRewardIcon.SendMessage("SetEventTrigger", gameObject);
            _objectFailRewardIcon.SendMessage("SetUniqueIndex", (uint)failReward._index);
        }
    }
    
    /// <summary>
    /// Acts only when a FindObjectManager instance exists. It re-reads the current level's data,
    /// and an index matching neither reward box code is ignored.
    /// </summary>
    void OnSelectTrigger(uint _index)
    {
        if (FindObjectManager.instance != null)
        {
            PartyRaidBattleLevelBasic levelBasic = _partyRaidBattleBasic.GetPartyRaidBattleLevelBasic(_currentDungeonLevel);
            if (levelBasic == null)
                return;
            
            if (_index == levelBasic._successRandomBoxCode || _index == levelBasic._failRandomBoxCode)
            {
                FindObjectManager.instance.SetViewer(new ViewerCardInfo(5, (int)_index, 1));
            }
        }
    }
}
