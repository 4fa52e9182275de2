/*
 * Runs the find-guild panel: it lists recommended guilds, refreshes that list with a cooldown, and
 * searches by guild name. SelectWindow resumes any running cooldown countdown, then either
 * requests a fresh list or draws the cached one. The web request callbacks lead back into
 * UpdateWindow or SelectWindow. _refreshTick holds the DateTime ticks of the last manual refresh,
 * and the remaining cooldown comes from dividing the elapsed ticks by 10,000,000, the number of
 * ticks in a second. ProcessRefreshDelay is started and stopped by name, so each restart stops the
 * previous countdown first.
 */
using UnityEngine;
using System.Collections;

public class FindGuildContain : MonoBehaviour
{
    public GameObject _objectGuildWindow;
    public GameObject _objectGrid;
    public UIInput _inputLabel;
    public UILabel _guildName;
    public UILabel _findRefresh;

    /// <summary>
    /// Zero means no manual refresh has happened yet, and both SelectWindow and
    /// OnClickRefreshGuildButton treat that as no cooldown.
    /// </summary>
    long _refreshTick = 0;
    /// <summary>
    /// Holds the name last submitted by SearchOnClick; RefreshOnClick empties it, and UpdateWindow
    /// reads it to decide whether to clear the input.
    /// </summary>
    string _value = string.Empty;

    void SelectWindow()
    {
        if (_refreshTick == 0)
        {
            _findRefresh.text = LocalTextData.GetLocalText(1136);
        }
        else
        {
            StopCoroutine("ProcessRefreshDelay");
            // Remaining seconds are the refresh length minus the whole seconds elapsed, clamped at
            // 0. For example, a 30-second cooldown refreshed 12.7 s ago gives 30 - 12 = 18. A
            // value of 0 skips the loop and shows the ready text at once.
            StartCoroutine("ProcessRefreshDelay", Mathf.Max(0, GuildInfoData.GetInfo()._guildFindRefreshSeconds - (int)((System.DateTime.Now.Ticks - _refreshTick) / 10000000)));
        }

        // An empty cached list triggers a server fetch whose callback is UpdateWindow; otherwise
        // the cached list is drawn straight away.
        if (GuildManager.GetFindGuildIndexList().Count == 0)
        {
            RefreshOnClick();
        }
        else
        {
            UpdateWindow();
        }
    }

    void OnDisable()
    {
        // Clears the input and hides the grid whenever the panel is turned off, so the next
        // opening starts blank.
        UnSelectWindow();
    }

    void UnSelectWindow()
    {
        _inputLabel.value = string.Empty;
        _objectGrid.SetActive(false);
    }
    
    void UpdateWindow()
    {
        // Activates the grid and asks it by message to rebuild its rows. The input is cleared only
        // when no search name is pending.
        _objectGrid.SetActive(true);
        _objectGrid.SendMessage("UpdateGridList");
        if (_value == string.Empty)
            _inputLabel.value = string.Empty;

        _guildName.text = LocalTextData.GetLocalText(1137);
    }

    IEnumerator ProcessRefreshDelay(int _seconds)
    {
        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
        // Counts down once per second of scaled game time, showing the number followed by a
        // localized suffix, and returns to the ready text when it reaches 0.
        while (_seconds > 0)
        {
            // Resetting Length lets the one builder serve every tick instead of allocating a new
            // one.
            _sb.Length = 0;
            _sb.Append(_seconds.ToString()).Append(LocalTextData.GetLocalText(8));
            _findRefresh.text = _sb.ToString();
            yield return new WaitForSeconds(1.0f);
            _seconds--;
        }

        _findRefresh.text = LocalTextData.GetLocalText(1136);
    }

    public void OnClickRefreshGuildButton()
    {
        if (_refreshTick != 0)
        {
            // Uses the same remaining-seconds formula as SelectWindow; while the result is above
            // 0, a message box is shown and nothing is requested.
            if (Mathf.Max(0, GuildInfoData.GetInfo()._guildFindRefreshSeconds - (int)((System.DateTime.Now.Ticks - _refreshTick) / 10000000)) > 0)
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(
                        new MessageBoxData(LocalTextData.GetLocalText(2200), null,
                                                MsgBoxType.MSG_BASE
                                                , 0f, MsgCommandType.MCT_NONE, string.Empty
                                                , string.Empty, "GUI1*textbar_char1"));
                }
                return;
            }
        }

        // The request goes out first, then the cooldown starts from now at the full configured
        // length.
        RefreshOnClick();
        _refreshTick = System.DateTime.Now.Ticks;
        StopCoroutine("ProcessRefreshDelay");
        StartCoroutine("ProcessRefreshDelay", GuildInfoData.GetInfo()._guildFindRefreshSeconds);
    }

    public void RefreshOnClick()
    {
        // Clears the search state so the reply is drawn as the general list. The grid stays hidden
        // until the reply calls UpdateWindow.
        _value = string.Empty;
        _inputLabel.value = string.Empty;
        _guildName.text = LocalTextData.GetLocalText(1137);
        _inputLabel.value = string.Empty;
        _objectGrid.SetActive(false);
        WebServerModule.instance.Request(
        new RefreshGuildFindList(new WebRequestBasic.RequestCompleteDelegate(UpdateWindow)));
    }

    public void SearchOnClick()
    {
        // The name is read from the label text, not from the input's value.
        _value = _guildName.text;

        // A null name, an empty name, or the placeholder text that RefreshOnClick and UpdateWindow
        // put in the label all count as no name entered.
        if (_value == null || _value == string.Empty || _value == LocalTextData.GetLocalText(1137))
        {
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(3023), null,
                    MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // The length bounds are the nickname limits and are inclusive, so a name exactly at the
        // minimum or maximum passes.
        if (_value.Length < GameDefaultData._nickNameMinimumCount || _value.Length > GameDefaultData._nickNameMaximumCount)
        {
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(1197), null,
                                       MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // Only NC_OK sends a request. The other listed results each show a message box, and a
        // result not listed in the switch does nothing.
        NickCheck errorType = ChatInfoData.GetNickNameCheck(_value);

        switch (errorType)
        {
        case NickCheck.NC_OK:
            _inputLabel.value = string.Empty;
            // On completion SelectWindow runs, so if the find list is then empty, a general
            // refresh is requested instead.
            WebServerModule.instance.Request(
                new RefreshGuildFindIdList(_value,this.gameObject,new WebRequestBasic.RequestCompleteDelegate(SelectWindow)));
            break;
        case NickCheck.NC_KOR_JAMO:
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(67), null,
                    MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            break;
        case NickCheck.NC_SPECIAL_STRING:
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(68), null,
                    MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            break;
        case NickCheck.NC_BLOCK_NICK:
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(3001), null,
                                                          MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            break;
        }
    }

    void FindIDFail()
    {
        if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(
                new MessageBoxData(LocalTextData.GetLocalText(1560), null,
                                              MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, 
                                              string.Empty, "GUI1*textbar_char1"));
        }
    }

    void GuildInfo(GuildHomeBasic _data)
    {
        // The guild window is activated before it is messaged. The chosen guild goes along with
        // this object and false, packed in ShowGuildInfoData.
        _objectGuildWindow.SetActive(true);
        
        _objectGuildWindow.SendMessage("ShowGuildInfoByData", new ShowGuildInfoData(_data, this.gameObject, false));
    }
}
