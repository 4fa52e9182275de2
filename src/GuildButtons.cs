/*
 * Shows or hides the guild screen's action buttons according to the player's own rank.
 * SetMemberPositionByHomeBasic stores the guild and finds the player's member entry by user index.
 * SetMemberPosition then sets each button from that rank, and SetChangeEditingMode and
 * CheckAdmissionType reuse the stored entry. The leave button's caption follows the member's house
 * state, or uses a separate text for a master with others in the guild. With no member entry,
 * SetMemberPosition and CheckAdmissionType change nothing.
 */
using UnityEngine;

public class GuildButtons : MonoBehaviour
{
    public GameObject _objectGuildManagement;
    public GameObject _objectAdmissionButtonParent;
    public GameObject _objectAdmissionTypeButton;
    public GameObject _objectIntroductEditInput;
    public GameObject _objectNoticeEditInput;
    public GameObject _objectGuildLevelUp; 
    public GameObject _objectSecession;
    public GameObject _objectEditObject;

    GuildHomeBasic _guildHomeBasic;
    GuildMemberBasic _myBasic;

    void SetMemberPositionByHomeBasic(GuildHomeBasic _homeBasic)
    {
        // The guild is stored before the null check, so a null argument clears it while the
        // earlier _myBasic stays.
        _guildHomeBasic = _homeBasic;
        
        if (_guildHomeBasic == null)
        {
           GameUtil.Log("SetMemberPositionByHomeBasic  _guildHomeBasic is null");
           return;
        }

        _myBasic = _guildHomeBasic.GetMemberByIndex(UserDataManager.UserData.GetUserIndex());

        if (_myBasic != null)
        {
            SetMemberPosition();   
        }
        else
        {
            GameUtil.Log("SetMemberPositionByHomeBasic  mybasic is null : " + _homeBasic.GetGuildIndex().ToString());
        }
    }

    void SetMemberPosition()
    {
        if (_myBasic == null)
            return;

        switch (_myBasic.GetMemberType())
        {
            case GuildMemberPosition.GMP_MASTER:
                // A master gets every control. With other members present, the leave button shows
                // its own text; when the master is alone, it follows the house state like the
                // other ranks.
                _objectSecession.SetActive(true);
                if (_guildHomeBasic != null)
                {
                    if (_guildHomeBasic.GetMemberBasicList().Count > 1)
                    {
                        _objectSecession.SendMessage("SetText", LocalTextData.GetLocalText(3014));
                    }
                    else
                    {
                        SetSecessionButton((GuildMemberHouseState)_myBasic.GetUserHouseState());
                    }
                }
                // Level-up is hidden at the maximum level; below it, the button is shown and
                // enabled only when the guild reports it can level up.
                if (_guildHomeBasic.GetLevel() >= GuildInfoData.GetMaxGuildLevel())
                {
                    _objectGuildLevelUp.SetActive(false);
                }
                else
                {
                    _objectGuildLevelUp.SetActive(true);
                    _objectGuildLevelUp.SendMessage("SetButtonEnable", _guildHomeBasic.IsAbleLevelUp());
                }
                _objectGuildManagement.SetActive(true);
                _objectAdmissionTypeButton.SetActive(true);
                _objectNoticeEditInput.SetActive(true);
                _objectIntroductEditInput.SetActive(true);
                break;
            case GuildMemberPosition.GMP_SUB_MASTER:
                // A sub-master keeps management but loses level-up, the admission type and both
                // edit inputs.
                _objectSecession.SetActive(true);
                SetSecessionButton((GuildMemberHouseState)_myBasic.GetUserHouseState());
                _objectGuildManagement.SetActive(true);
                _objectGuildLevelUp.SetActive(false);
                _objectAdmissionTypeButton.SetActive(false);
                _objectNoticeEditInput.SetActive(false);
                _objectIntroductEditInput.SetActive(false);
                break;
            case GuildMemberPosition.GMP_MEMBER:
                // A plain member keeps only the leave button.
                _objectSecession.SetActive(true);
                SetSecessionButton((GuildMemberHouseState)_myBasic.GetUserHouseState());
                _objectGuildManagement.SetActive(false);
                _objectAdmissionTypeButton.SetActive(false);
                _objectGuildLevelUp.SetActive(false);          
                _objectNoticeEditInput.SetActive(false);
                _objectIntroductEditInput.SetActive(false);
                break;
            case GuildMemberPosition.GMP_WAITING:
                // A waiting applicant sees none of these controls.
                _objectSecession.SetActive(false);
                _objectGuildManagement.SetActive(false);
                _objectAdmissionTypeButton.SetActive(false);
                _objectGuildLevelUp.SetActive(false);
                _objectNoticeEditInput.SetActive(false);
                _objectIntroductEditInput.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 편집모드 활성/비활성
    /// </summary>
    void SetChangeEditingMode(bool _isChange)
    {
        // Edit mode needs both a master and a true flag, and it replaces the leave and management
        // buttons with the edit object. Any other case hides the edit object and redraws from the
        // rank.
        if (_myBasic != null && _myBasic.GetMemberType() == GuildMemberPosition.GMP_MASTER &&
            _isChange != false)
        {
            _objectEditObject.SetActive(true);
            _objectSecession.SetActive(false);
            _objectGuildManagement.SetActive(false);
        }
        else
        {
            _objectEditObject.SetActive(false);
            SetMemberPosition();
        }
    }

    void CheckAdmissionType(GuildAdmissionType _admissionType)
    {
        if (_myBasic == null)
        {
            return;
        }

        switch (_myBasic.GetMemberType())
        {
            case GuildMemberPosition.GMP_MASTER:
                _objectAdmissionButtonParent.SetActive(true);
                // The toggle is checked only when admission is Freedom.
                _objectAdmissionTypeButton.SendMessage("SetCheck", (_admissionType == GuildAdmissionType.Freedom));
                break;
            case GuildMemberPosition.GMP_WAITING:
            case GuildMemberPosition.GMP_MEMBER:
            case GuildMemberPosition.GMP_SUB_MASTER:
                _objectAdmissionButtonParent.SetActive(false);
                break;
        }
    }

    void SetSecessionButton(GuildMemberHouseState _state)
    {
        // NONE and RESERVATION_EXPELLED share one caption and the two leave reservations share
        // another; other states leave the text unchanged.
        switch (_state)
        {
            case GuildMemberHouseState.NONE:
            case GuildMemberHouseState.RESERVATION_EXPELLED:
                _objectSecession.SendMessage("SetText", LocalTextData.GetLocalText(1090));
                break;
            case GuildMemberHouseState.RESERVATION_LEAVE:
            case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
                _objectSecession.SendMessage("SetText", LocalTextData.GetLocalText(2955));
                break;
        }
    }
}
