/*
 * Runs the find-friend tab: a server-supplied list of players, a refresh button with a cooldown,
 * and a search by nickname. The cooldown rests on _refreshTick, the wall-clock tick of the last
 * manual refresh, with 0 meaning none yet. RefreshOnClick gates on it, and ProcessRefreshDelay
 * counts the remaining seconds down on _findRefresh. SelectWindow resumes that countdown from the
 * elapsed time and then either fetches a list or shows the cached one. Every list display goes
 * through UpDateFindFriend, which tells the shared list grid to sort as Find entries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

public class FindFriendContain : MonoBehaviour
{
    public UILabel _friendCount;
    public UIInput _input;
    public UILabel _findID;
    public UILabel _findRefresh;

    public GameObject _friendInven;
    private string _value;
    private long _refreshTick = 0;

    private void SelectWindow()
    {
        _friendCount.gameObject.SetActive(false);
        
        // Zero means no manual refresh since this component was created, so the label shows the
        // ready text directly.
        if (_refreshTick == 0)
        {
            _findRefresh.text = LocalTextData.GetLocalText(2141);
        }
        else
        {
            StopCoroutine("ProcessRefreshDelay");
            // Restarts the countdown from the real elapsed time, because OnDisable stopped it.
            // With a 30 s cooldown and a refresh 12.7 s ago, integer division gives 12 whole
            // seconds and 18 remain. A negative result is clamped to 0, which makes the coroutine
            // show the ready text at once. Stopping by name first keeps two countdowns from
            // writing the same label.
            StartCoroutine("ProcessRefreshDelay", Mathf.Max(0, FriendInfoData.Data._friendFindRefreshSeconds - (int)((System.DateTime.Now.Ticks - _refreshTick) / TimeSpan.TicksPerSecond)));
        }

        // An empty cached list triggers a server fetch. This automatic fetch does not set
        // _refreshTick, so it starts no cooldown.
        if (FriendManager.GetFindFriendsList().Count <= 0)
        {
            FriendRefresh();
        }
        else
        {
            UpDateFindFriend();
        }
    }

    private void UnSelectWindow()
    {
        _friendInven.SetActive(false);
        _input.value = string.Empty;
        _findID.text = LocalTextData.GetLocalText(1014);
    }

    private void OnDisable()
    {
        // Halts the countdown while the tab is hidden; SelectWindow restarts it from _refreshTick.
        StopAllCoroutines();
    }

    System.Collections.IEnumerator ProcessRefreshDelay(int _seconds)
    {
        StringBuilder _sb = new StringBuilder();
        // The label is display only; RefreshOnClick recomputes the remaining time from
        // _refreshTick rather than reading this counter.
        while (_seconds > 0)
        {
            // Resets the builder instead of allocating a new one each second.
            _sb.Length = 0;
            _sb.Append(_seconds.ToString()).Append(LocalTextData.GetLocalText(8));
            _findRefresh.text = _sb.ToString();
            yield return new WaitForSeconds(1);
            --_seconds;
        }
        _findRefresh.text = LocalTextData.GetLocalText(2141);
    }

    private void FriendRefresh()
    {
        // Hides the list and clears the search text until the reply callback UpDateFindFriend
        // shows them again.
        _friendInven.SetActive(false);
        _value = string.Empty;
        _input.value = string.Empty;
        _findID.text = LocalTextData.GetLocalText(1014);

        WebServerModule.instance.Request(new RefreshFriendFindList(this.UpDateFindFriend));
    }

    public void RefreshOnClick()
    {
        if (_refreshTick != 0)
        {
            // Uses the same remaining-seconds formula as SelectWindow. Any positive value rejects
            // the click with a message and leaves both the tick and the countdown unchanged.
            if (Mathf.Max(0, FriendInfoData.Data._friendFindRefreshSeconds - (int)((System.DateTime.Now.Ticks - _refreshTick) / TimeSpan.TicksPerSecond)) > 0)
            {
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2200), null, MsgBoxType.MSG_BASE,0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return;
            }
        }
        FriendRefresh();
        // The tick is taken when the request is sent, not when the reply arrives.
        _refreshTick = System.DateTime.Now.Ticks;
        StopCoroutine("ProcessRefreshDelay");
        StartCoroutine("ProcessRefreshDelay", FriendInfoData.Data._friendFindRefreshSeconds);
    }

    private void UpDateFindFriend()
    {
        _friendInven.SetActive(true);
        _friendInven.SendMessage("SelectSort", FriendItemType.Find);
        _value = string.Empty;
        _input.value = string.Empty;
        _findID.text = LocalTextData.GetLocalText(1014);

        RenewalFriendCount();
    }

    public void SearchOnClick()
    {

        // Reads the label text and treats the placeholder text as empty, so a search with nothing
        // typed is rejected with a message.
        _value = _findID.text;
        if (_value == LocalTextData.GetLocalText(1014)) _value = string.Empty;
        if (_value == null || _value == string.Empty)
        {
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1032), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // The bounds are inclusive: names exactly at the minimum or maximum length pass.
        if (_value.Length < GameDefaultData._nickNameMinimumCount || _value.Length > GameDefaultData._nickNameMaximumCount)
        {
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(66), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // Only NC_OK sends the search; the two named failures show their own messages and any
        // other result does nothing. The reply calls SelectWindow, which resumes the countdown and
        // shows the list, or falls back to FriendRefresh if the find list is then empty.
        switch (ChatInfoData.GetNickNameCheck(_value))
        {
            case NickCheck.NC_OK:
                WebServerModule.instance.Request(new RefreshFriendFindIdList(_value, gameObject, this.SelectWindow));
                break;
            case NickCheck.NC_KOR_JAMO:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(67), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                break;
            case NickCheck.NC_SPECIAL_STRING:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(68), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                break;
        }
    }

    private void RenewalFriendCount()
    {
        int _myFriendCount = 0;
        _myFriendCount = FriendManager.GetFriendsList().Count;

        string _text = LocalTextData.GetLocalText(1013);
        _text = _text.Replace("[1]", System.Convert.ToString(_myFriendCount));
        _text = _text.Replace("[2]", System.Convert.ToString(FriendInfoData.Data._friendMaxFriend));
        _friendCount.text = _text;
        _friendCount.gameObject.SetActive(true);
    }

    private void FindIDFail()
    {
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1560), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
    }
}
