/*
 * Builds the list of character illustrations the player can pick and drives the tab window that
 * shows them. OnEnable gathers one entry per owned character's first design and one per owned
 * costume design, sorts them, and puts an empty entry at the front. OnFixedSelect then selects the
 * tab for the current mode. OnSelect passes the mode and the list to the select grid, sending the
 * mode first because the grid's SetCharList branches on it. Tab buttons, the grid and the lobby
 * object are all reached through Unity SendMessage by method name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// == == == == == == == == == == == == == == == == == == == == == == == == == == == == == == == ==
public struct IllustrationSelectBasic
{
    public CharBasic _charBasic;
    public CharDesignBasic _designBasic;
    public int _costumeCode;

    public IllustrationSelectBasic(CharBasic _charBasic, CharDesignBasic _designBasic, int _costumeCode)
    {
        this._charBasic = _charBasic;
        this._designBasic = _designBasic;
        this._costumeCode = _costumeCode;
    }

    /// <summary>
    /// The design's prefab name serves as the key that OnEnable uses to drop costumes whose design
    /// is already listed.
    /// </summary>
    public string GetKey()
    {
        if (_designBasic == null)
            return string.Empty;

        return _designBasic._npcPrefeb;
    }

    public int GetCharUniqueCode()
    {
        if (_charBasic == null)
            return 0;

        return _charBasic.GetUniqueCode();
    }

    public int GetCharCode()
    {
        if (_charBasic == null)
            return 0;

        return _charBasic._code;
    }

    public int GetDesignCode()
    {
        if (_designBasic == null)
            return 0;

        return _designBasic._designCode;
    }

    public string GetName()
    {
        if (_charBasic == null)
            return string.Empty;

        return _charBasic._name;
    }

    public int GetCostumeCode()
    {
        return _costumeCode;
    }
}


// == == == == == == == == == == == == == == == == == == == == == == == == == == == == == == == ==
public class IllustrationChange : MonoBehaviour {

    public GameObject[] _objectButtonList;
    public GameObject _objectInfo;
    public GameObject _objectIllustSelectGrid;
    public GameObject _objectLobbyArarm;


    private List<IllustrationSelectBasic> _illustrationSelectBasicList = new List<IllustrationSelectBasic>();
    private IllustrationTabType _type;

    // == == == == == == == == == == == == == == == == == == == == == == == ==

    void Awake()
    {
        // Gives each active tab button a reference to this window's GameObject; inactive buttons
        // get nothing.
        for (int i = 0, nMax = _objectButtonList.Length; i < nMax; ++i)
        {
            if(_objectButtonList[i].activeSelf == true)
                _objectButtonList[i].SendMessage("SetObjectParent", base.gameObject);
        }
    }


    void OnEnable()
    {
        _type = IllustrationTabType.ITT_MAIN_LOBBY;

        // The list is rebuilt from the inventories each time the window is enabled, so it reflects
        // what the player currently owns.
        _illustrationSelectBasicList.Clear();
        _objectIllustSelectGrid.SetActive(false);

        bool bFind = false;
        string strPrefeb = string.Empty;

        int nCount = 0;
        int nMax = 0;
        List<CharInvenBasic> charList = CharInvenManager.GetAllInvenList();
        nCount = 0;
        nMax = charList.Count;
        for (; nCount < nMax; ++nCount)
        {
            bFind = false;
            if (charList[nCount].GetCharBasic() == null)
                continue;

            // A negative grow type skips the character, as does a missing or "none" prefab just
            // below.
            if (charList[nCount].GetCharBasic()._growType < 0 )
                continue;

            strPrefeb = charList[nCount].GetCharDesignBasic()._npcPrefeb;
            if (string.IsNullOrEmpty(strPrefeb) || strPrefeb == "none")
                continue;

            // Characters are de-duplicated by unique code, so several inventory copies of one
            // character give a single entry.
            for (int i = 0, Max = _illustrationSelectBasicList.Count; i < Max; ++i)
            {
                IllustrationSelectBasic basic = _illustrationSelectBasicList[i];
                if (basic.GetCharUniqueCode() == charList[nCount].GetCharBasic().GetUniqueCode())
                {
                    bFind = true;
                    break;
                }
            }

            if (bFind == false)
            {
                // The entry uses the character looked up by unique code, paired with its design 0
                // and costume code 0.
                CharBasic charBasic = CharInfoData.GetCharBasicByUniqueCode(charList[nCount].GetCharBasic().GetUniqueCode());
                if (string.IsNullOrEmpty(charBasic.GetCharDesignBasic(0)._npcPrefeb) || charBasic.GetCharDesignBasic(0)._npcPrefeb != "none")
                    _illustrationSelectBasicList.Add(new IllustrationSelectBasic(charBasic, charBasic.GetCharDesignBasic(0), 0));
            }
        }

        bFind = false;
        List<CostumeInvenBasic> costumeList = CostumeInvenManager.GetCostumeInvenList();
        nCount = 0;
        nMax = costumeList.Count;
        for (; nCount < nMax; ++nCount)
        {
            bFind = false;
            if (costumeList[nCount].GetCostumeBasic() == null)
                continue;

            if (costumeList[nCount].GetCostumeBasic().GetCharDesignBasic() == null)
                continue;

            strPrefeb = costumeList[nCount].GetCostumeBasic().GetCharDesignBasic()._npcPrefeb;
            if (string.IsNullOrEmpty(strPrefeb) || strPrefeb == "none" )
                continue;

            // Costumes are de-duplicated by prefab name across every entry, character entries
            // included, so a costume whose design matches a listed design adds nothing.
            for (int i = 0, Max = _illustrationSelectBasicList.Count; i < Max; ++i)
            {
                if (_illustrationSelectBasicList[i].GetKey() == strPrefeb)
                {
                    bFind = true;
                    break;
                }

            }

            if (bFind == false)
            {
                CharBasic charBasic = CharInfoData.GetCharBasicByUniqueCode(costumeList[nCount].GetCostumeBasic()._charUniqueCode);
                _illustrationSelectBasicList.Add(new IllustrationSelectBasic(charBasic, costumeList[nCount].GetCostumeBasic().GetCharDesignBasic(), costumeList[nCount].GetCostumeBasic()._costumeCode));
            }
        }


        // Sorts by group code * 10000 + unique code, largest first; group 2 with unique code 15
        // gives 20015 and sorts ahead of group 1 with unique code 9999, which gives 19999.
        // List.Sort does not keep the order of equal keys, so costumes of one character may come
        // in any order among themselves.
        _illustrationSelectBasicList.Sort(new Comparison<IllustrationSelectBasic>((x, y) =>
        {
            int result = x._charBasic._groupCode * 10000 + x._charBasic.GetUniqueCode();
            int result2 = y._charBasic._groupCode * 10000 + y._charBasic.GetUniqueCode();

            if (result > result2)
            {
                return -1;
            }
            else if (result < result2)
            {
                return 1;
            }
            return 0;
        }));

        // The empty entry goes in after sorting because the comparer reads _charBasic._groupCode,
        // which would throw on its null reference. The grid shows this index-0 entry as the
        // default or campaign character.
        _illustrationSelectBasicList.Insert(0, new IllustrationSelectBasic(null, null, 0));

        // Asks the tab whose unique index equals the current mode, main lobby after OnEnable, to
        // select itself.
        OnFixedSelect((int) _type);
    }

    void OnFixedSelect(int _index)
    {
        for (int i = 0, nMax = _objectButtonList.Length; i < nMax; ++i)
        {
            if (_objectButtonList[i].activeSelf == true)
            {
                TabButton tabButton = GameUtil.GetSafeComponent<TabButton>(_objectButtonList[i]);
                if (tabButton == null)
                    continue;

                if (_index == tabButton._uniqueIndex)
                    _objectButtonList[i].SendMessage("SelectTab");
            }
        }
    }

    void OnSelect(int _index)
    {
        for (int i = 0, nMax = _objectButtonList.Length; i < nMax; ++i)
        {
            if (_objectButtonList[i].activeSelf == true)
            {
                TabButton tabButton = GameUtil.GetSafeComponent<TabButton>(_objectButtonList[i]);
                if (tabButton == null)
                    continue;

                // Every active tab other than the chosen one is told to unselect; the chosen tab
                // is left as it is.
                if (_index != tabButton._uniqueIndex)
                    _objectButtonList[i].SendMessage("UnSelectTab");
            }
        }

        _type = (IllustrationTabType)_index;
        if (_type == IllustrationTabType.ITT_MAIN_LOBBY)
        {
            // The info text differs by mode and comes from the local text table by numeric ID.
            _objectInfo.SendMessage("SetText", LocalTextData.GetLocalText(2714));
        }
        else
        {
            _objectInfo.SendMessage("SetText", LocalTextData.GetLocalText(1928));
        }

        _objectIllustSelectGrid.SetActive(true);
        // SetTabType must reach the grid before SetCharList, because SetCharList reads the mode to
        // find the current selection.
        _objectIllustSelectGrid.SendMessage("SetTabType", _type);
        _objectIllustSelectGrid.SendMessage("SetCharList", _illustrationSelectBasicList);
    }

    public void OnCloseWindow()
    {
        base.gameObject.SendMessage("OnClose");
    }

    /// <summary>
    /// Only main lobby mode acts here, telling the lobby object to refresh its illustration and
    /// closing the window; any other mode does nothing.
    /// </summary>
    public void OnClickSelect()
    {
        if (_type == IllustrationTabType.ITT_MAIN_LOBBY)
        {
            _objectLobbyArarm.SendMessage("UpdateMainIllust");
            OnCloseWindow();
        }
    }
}
