/*
 * One row of a guild list, shown in one of three modes: a found guild, a pending application or an
 * invitation. Each Set method stores the guild and the mode, fills the shared fields through
 * SetGuildInfo, and then chooses which of the two buttons to show. Button clicks are reported to
 * the object passed to SetEventTrigger, so that object must be set before any click. The guild
 * icon is created hidden in Awake and is shown only once the guild's mark is found in the table.
 */
using UnityEngine;
using System;

public class GuildListGridItem : MonoBehaviour
{
    public GameObject _objectAdmission;
    public UILabel _labelName;
    public UILabel _labelLevel;
    public UILabel _labelIntro;
    public GameObject _objectButton1;
    public GameObject _objectButton2;
    public GameObject _objectNameSort;
    public Vector3 _iconPos;
    public Vector3 _iconScale;

    private GameObject _objectIcon;
    private GuildHomeBasic _data;
    private FindGuildListType _type;
    private GameObject _eventTrigger;

    void Awake()
    {
        _objectIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

        Transform cacheTransform = _objectIcon.transform;
        cacheTransform.parent = transform;
        cacheTransform.localPosition = _iconPos;
        cacheTransform.localScale = _iconScale;

        _objectIcon.SetActive(false);
    }

    void SetEventTrigger(GameObject _object) { _eventTrigger = _object; }

    void SetFindGuild(GuildHomeBasic _basic)
    {
        _data = _basic;
        _type = FindGuildListType.FT_FINDGUILD;

        SetGuildInfo();
        // The free-admission badge appears only in find mode and only for AT_FREE; SetGuildInfo
        // hides it first so a reused row does not keep it.
        if (_data.GetAdmissionType() == GuildAdmissionType.AT_FREE)
        {
            _objectAdmission.SetActive(true);
        }
        _objectButton1.SetActive(false);
        _objectButton2.SetActive(false);
    }

    void SetPending(GuildHomeBasic _basic)
    {
        _data = _basic;
        _type = FindGuildListType.FT_PENDING;

        SetGuildInfo();

        // Pending mode shows only the second button, relabelled as cancel-join.
        _objectButton1.SetActive(false);
        _objectButton2.SetActive(true);
        _objectButton2.SendMessage("SetText", LocalTextData.GetLocalText(eTextCode.eText_Guild_Button_CancelJoin));
    }

    void SetInvitation(GuildHomeBasic _basic)
    {
        _data = _basic;
        _type = FindGuildListType.FT_INVITATION;

        SetGuildInfo();

        // Invitation mode shows both buttons: the first accepts through OnAccept, the second is
        // relabelled as reject.
        _objectButton1.SetActive(true);
        _objectButton2.SetActive(true);
        _objectButton2.SendMessage("SetText", LocalTextData.GetLocalText(eTextCode.eText_Guild_RejectInvit));
    }

    void SetGuildInfo()
    {
        _objectAdmission.SetActive(false);

        GuildMarkBasic markBasic = GuildInfoData.GetGuildMarkBasicByIndex(_data.GetMark());
        GuildInfoBasic infoBasic = GuildInfoData.GetGuildInfoBasicByLevel(_data.GetLevel());

        // When the mark index has no table entry, the icon is left in whatever state it already
        // had.
        if (markBasic != null)
        {
            _objectIcon.SetActive(true);
            _objectIcon.SendMessage("SetGuildMarkBasic", markBasic);
            _objectIcon.SendMessage("OnColliderEnabled", false);
            _objectIcon.SendMessage("SetUniqueIndex", (uint)markBasic._index);
            // The border line comes from the guild's level entry, not from the mark.
            if (infoBasic != null)
                _objectIcon.SendMessage("SetMarkLine", infoBasic._markLineName);
        }

        _labelName.text = _data.GetName();
        _labelLevel.text = String.Format("{0}{1}", LocalTextData.GetLocalText(eTextCode.eText_Level), _data.GetLevel());
        // The introduction passes through CheckChatText before it is displayed.
        _labelIntro.text = LocalTextData.CheckChatText(_data.GetIntroduction());

        // Sort is sent after the labels change.
        _objectNameSort.SendMessage("Sort");
    }

    public void OnClickButton1()
    {
        if (_data != null)
            _eventTrigger.SendMessage("OnAccept", _data);
    }

    public void OnClickButton2()
    {
        // Pending and invitation rows send the same Cancellation message; a find-mode row sends
        // nothing.
        if (_type == FindGuildListType.FT_PENDING)
        {
            _eventTrigger.SendMessage("Cancellation", _data);
        }
        else if (_type == FindGuildListType.FT_INVITATION)
        {
            _eventTrigger.SendMessage("Cancellation", _data);
        }
    }

    public void OnClickInfo()
    {
        _eventTrigger.SendMessage("GuildInfo", _data);
    }
}
