/*
 * Raid info popup joining a dungeon list, a details panel and a row of difficulty tabs. Awake
 * registers this window as the list's owner. OpenWindow reinitializes the list and shows the first
 * dungeon, and the list also calls SetInfo when a dungeon is clicked. SetInfo shows one tab per
 * level and sends SelectTabIndex to its own components. The tab handlers pass the tab index to the
 * details panel as the level, followed by the stored dungeon.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidHuntInfoWindow

public class PartyRaidHuntInfoWindow : MonoBehaviour
{
    public GameObject _objectItemList;
    public GameObject _objectHuntInfoContain;
    public GameObject[] _objectTabButtonArray;
    
    PartyRaidBattleBasic _currentBattleBasic;
    
    void Awake()
    {
        _objectItemList.SendMessage("SetOwnerWindow", gameObject);
    }
    void OpenWindow()
    {
        _objectItemList.SendMessage("Initialize");
        
        PartyRaidBattleBasic battleBasic = PartyRaidData.Data.GetPartyRaidBattleBasicByArray(0);
        // With no first dungeon, the details panel keeps its previous contents.
        if(battleBasic == null)
            return;
        
        SetInfo(battleBasic);
    }
    void SetInfo(PartyRaidBattleBasic _partyRaidBattleBasic)
    {
        _currentBattleBasic = _partyRaidBattleBasic;
        
        // Tabs past the level count are hidden; for example, 3 levels and 5 tabs leaves tabs 0 to
        // 2 shown.
        int maxLevel = _partyRaidBattleBasic._levelList.Count;
        for(int i = 0, count = _objectTabButtonArray.Length; i < count; ++i)
        {
            _objectTabButtonArray[i].SetActive((i < maxLevel));
        }
        
        gameObject.SendMessage("SelectTabIndex", GameUtil.ParseInt(1));
    }
    void OnFixedSelect(int _tabIndex)
    {
        OnSelect(_tabIndex);
    }
    void OnSelect(int _tabIndex)
    {
        // SetLevel has to arrive before SetInfo, because SetInfo builds the rewards and enemies
        // for the stored level.
        _objectHuntInfoContain.SendMessage("SetLevel", _tabIndex);
        _objectHuntInfoContain.SendMessage("SetInfo", _currentBattleBasic);
    }
}
