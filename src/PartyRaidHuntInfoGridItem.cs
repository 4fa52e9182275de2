/*
 * One slot of the recycled dungeon grid, showing a dungeon name and icon and dimming itself when
 * it is not the selected dungeon. The list sends SetEventTrigger once when it creates the slot,
 * then SetData and SetFocus, or SetEmpty, whenever the grid reuses it. Clicks are forwarded to
 * that list with the stored dungeon record.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidHuntInfoGridItem
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PartyRaidHuntInfoGridItem : MonoBehaviour
{    
    public GameObject _objectDisable;
    public GameObject _objectDungeonName;
    public GameObject _objectDungeonIcon;

    GameObject _objectEventTrigger;
    PartyRaidBattleBasic _partyRaidBattleBasic;

    /// <summary>
    /// Nothing happens until SetData has stored a record, and the click is forwarded only while the
    /// trigger object is active in the hierarchy.
    /// </summary>
    public void OnClickInfo()
    {
        if (_partyRaidBattleBasic == null)
            return;
        
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnClickInfo", _partyRaidBattleBasic);
        }
    }
    void SetEventTrigger(GameObject _objectEventTrigger)
    {
        this._objectEventTrigger = _objectEventTrigger;
    }
    void SetData(PartyRaidBattleBasic _basic)
    {
        // A null record leaves the slot showing whatever it showed before.
        if(_basic == null)
            return;
        
        _partyRaidBattleBasic = _basic;
        _objectDungeonName.SetActive(true);
        _objectDungeonIcon.SetActive(true);
        
        // Name and icon are set by message, so the receiving components on those objects need
        // SetText and ChangeSpriteByPath methods.
        _objectDungeonName.SendMessage("SetText", _partyRaidBattleBasic._dungeonNameText);
        _objectDungeonIcon.SendMessage("ChangeSpriteByPath", _partyRaidBattleBasic._dungeonIconPath);
    }
    void SetEmpty()
    {
        _objectDisable.SetActive(false);
        _objectDungeonIcon.SetActive(false);
        _objectDungeonName.SetActive(false);
    }
    void SetFocus(int _dungeonIndex)
    {
        // The dim overlay is shown when the slot's dungeon differs from the selected one; for
        // example, selected 3 and slot 5 is dimmed, and a slot with no record is never dimmed.
        _objectDisable.SetActive(_partyRaidBattleBasic == null ? false : _partyRaidBattleBasic._index != _dungeonIndex);
    }
}
