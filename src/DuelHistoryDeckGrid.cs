/*
 * Shows one team's deck as a fixed grid of 18 character icons and opens a character detail window
 * for a selected slot. Icons are created once, on the first data call, and reused afterwards, so
 * every call resets each slot. Slots matched by a SimpleBattleData _position get character
 * visuals, and all others return to the empty look. Each icon receives its slot number as its
 * unique index and this object as its event trigger, and OnSelectTrigger maps a slot number back
 * to the list from the last call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DuelHistoryDeckGrid : MonoBehaviour
{
    public TeamType _battleTeamType = TeamType.TEAM_NONE;

    /// <summary>
    /// Looked up by name on the first selection, then cached.
    /// </summary>
    GameObject _objectCharSimpleWindow = null;
    List<GameObject> _objectDeckIconList = new List<GameObject>();

    /// <summary>
    /// List from the most recent data call; OnSelectTrigger searches it.
    /// </summary>
    List<SimpleBattleData> _charList = null;

    public float _gridDistance = 66.0f; //60 + 6(padding);
    public Vector3 _iconScale = new Vector3(0.7f, 0.7f, 1.0f);

    /// <summary>
    /// Character type string sent to every icon that has no character.
    /// </summary>
    public string _emptyCharPath = "iconbg_kingdom0";

    void GetFindObject()
    {
        if (_objectCharSimpleWindow == null && FindObjectManager.instance != null)
        {
            _objectCharSimpleWindow = FindObjectManager.instance.GetObject("CharCardSimpleWindow");
        }
    }

    void CreateIconButtons()
    {
        // Guard so later data calls reuse the same 18 icons instead of adding more.
        if (_objectDeckIconList.Count != 0)
            return;

        int col = 0;
        int row = 0;

        for (int i = 0; i < 18; ++i)
        {
            GameObject _tempObjectInstantiate = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;

            Transform _tempTransform = _tempObjectInstantiate.transform;
            _tempTransform.parent = this.transform;

            // Three icons per row and six rows. For example, slot 7 is row 2, column 1, and with
            // the default 66 spacing sits at (-132, -66) for blue or (132, -66) for red. Blue rows
            // extend toward negative x, red rows toward positive x, and columns go down.
            row = i / 3;
            col = i % 3;

            if (_battleTeamType == TeamType.TEAM_BLUE)
                _tempTransform.localPosition = new Vector3(-row * _gridDistance, col * -_gridDistance, 0);
            else if(_battleTeamType == TeamType.TEAM_RED)
                _tempTransform.localPosition = new Vector3(row * _gridDistance, col * -_gridDistance, 0);
            _tempTransform.localRotation = Quaternion.identity;
            _tempTransform.localScale = _iconScale;

            // The unique index is the slot number i, the value that is matched against
            // SimpleBattleData._position when data is applied.
            _tempObjectInstantiate.SendMessage("SetUniqueIndex", (uint)i);
            _tempObjectInstantiate.SendMessage("SetEventTrigger", (GameObject)gameObject);

            if (_battleTeamType == TeamType.TEAM_RED)
            {
                _tempObjectInstantiate.SendMessage("SetCharRotate", true);
            }

            // set empty character
            _tempObjectInstantiate.SendMessage("SetCharTypeByString", _emptyCharPath);

            _objectDeckIconList.Add(_tempObjectInstantiate);
        }
    }

    /// <summary>
    /// Every slot scans the whole list. If two entries share a position, the later entry's visuals
    /// win, and entries with positions outside 0 to 17 are never shown.
    /// </summary>
    void SetSimpleBattleDataList(List<SimpleBattleData> _simpleCharDataList)
    {
        CreateIconButtons();

        _charList = _simpleCharDataList;

        for (int i = 0, max = _objectDeckIconList.Count; i < max; ++i)
        {
            CharBasic _basic = null;
            for (int j = 0, size = _charList.Count; j < size; ++j)
            {
                if (i != _charList[j]._position)
                    continue;

                _basic = _charList[j].GetCharBasic();

                string _iconPath = _basic.GetCharDesignBasic(_charList[j]._costumeCode)._uiIconImageName;
                //New Character Design (_uiIconImageName is path. ex) iconchar_newkingdom_220_header*cha080_frame)
                if (_battleTeamType == TeamType.TEAM_RED)
                {
                    // Red icons use the red-specific image whenever it is set to anything other
                    // than "none", and get SetCharRotate as they did at creation.
                    if (_basic.GetCharDesignBasic(_charList[j]._costumeCode)._uiIconImageNameR != "none")
                    {
                        _iconPath = _basic.GetCharDesignBasic(_charList[j]._costumeCode)._uiIconImageNameR;
                    }
                    _objectDeckIconList[i].SendMessage("SetCharRotate", true);
                }

                _objectDeckIconList[i].SendMessage("SetCharPath", _iconPath);
                _objectDeckIconList[i].SendMessage("SetStar", _basic);
                _objectDeckIconList[i].SendMessage("SetCharType", _basic._type);
                _objectDeckIconList[i].SendMessage("SetSequence", (int)_charList[j]._sequence);
                _objectDeckIconList[i].SendMessage("SetLevelByData", new IconLevelData(_charList[j]._level, _basic._growthInfo._maxLevel));
            }

            // No entry matched this slot, so every visual a filled slot sets is cleared, because
            // the icon may still show a character from an earlier call.
            if (_basic == null)
            {
                _objectDeckIconList[i].SendMessage("SetEmptyChar");
                _objectDeckIconList[i].SendMessage("DisableStar");
                _objectDeckIconList[i].SendMessage("DisableLevel");
                _objectDeckIconList[i].SendMessage("DisableSequence");
                _objectDeckIconList[i].SendMessage("SetCharTypeByString", _emptyCharPath);
            }
        }
    }

    /// <summary>
    /// Same slot matching and empty handling as SetSimpleBattleDataList, but filled slots get the
    /// sequence disabled, and red icons use neither the red image path nor the rotate message here.
    /// </summary>
    void SetSimpleBattleDataListHideSequence(List<SimpleBattleData> _simpleCharDataList)
    {
        CreateIconButtons();

        _charList = _simpleCharDataList;

        for (int i = 0, max = _objectDeckIconList.Count; i < max; ++i)
        {
            CharBasic _basic = null;
            for (int j = 0, size = _charList.Count; j < size; ++j)
            {
                if (i != _charList[j]._position)
                    continue;

                _basic = _charList[j].GetCharBasic();

                _objectDeckIconList[i].SendMessage("SetCharPath", _basic.GetCharDesignBasic(_charList[j]._costumeCode)._uiIconImageName);
                _objectDeckIconList[i].SendMessage("SetStar", _basic);
                _objectDeckIconList[i].SendMessage("SetCharType", _basic._type);
                _objectDeckIconList[i].SendMessage("DisableSequence");
                _objectDeckIconList[i].SendMessage("SetLevelByData", new IconLevelData(_charList[j]._level, _basic._growthInfo._maxLevel));
            }

            if (_basic == null)
            {
                _objectDeckIconList[i].SendMessage("SetEmptyChar");
                _objectDeckIconList[i].SendMessage("DisableStar");
                _objectDeckIconList[i].SendMessage("DisableLevel");
                _objectDeckIconList[i].SendMessage("DisableSequence");
                _objectDeckIconList[i].SendMessage("SetCharTypeByString", _emptyCharPath);
            }
        }
    }

    /// <summary>
    /// Opens the shared simple window with each character whose _position equals the selected slot.
    /// If nothing matches, nothing opens, and if the window was not found the call does nothing.
    /// </summary>
    void OnSelectTrigger(uint _gridIndex)
    {
        GetFindObject();

        if (_objectCharSimpleWindow)
        {
            for (int i = 0; i < _charList.Count; ++i)
            {
                if (_charList[i]._position == _gridIndex)
                {
                    SimpleBattleData _data = _charList[i];
                    _objectCharSimpleWindow.SetActive(true);
                    _objectCharSimpleWindow.SendMessage("SetCharacterSimpleData", new BattleCharData(_data));
                }
            }
        }
    }
}
