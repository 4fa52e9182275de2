/*
 * ShowGuildInfoData bundles a guild home, a target object and a flag. GuildItemUserInfo fills in
 * the name, level and role label for one guild member. SetUserInfo first caches the role label's
 * GameObject, because SetActiveMemberType does nothing while that cache is null. After the labels
 * change, it sends "Sort" to its own object.
 */
using UnityEngine;
using System;

// Class : ShowGuildInfoData
public class ShowGuildInfoData
{
	public GuildHomeBasic	_homeBasic;
	public GameObject		_object;
	public bool				_isAfterDisable;
	// Constructor
	public ShowGuildInfoData(GuildHomeBasic _homeBasic,GameObject _object,bool _isAfterDisable = false)
	{
		this._homeBasic = _homeBasic;
		this._object = _object;
		this._isAfterDisable = _isAfterDisable;
	}
};

public class GuildItemUserInfo : MonoBehaviour 
{
    public UILabel _labelname;
    public UILabel _labelLevel;
    public UILabel _labelMemberType;

    private GameObject _objectMemberType;

    /// <summary>
    /// Caches the role label's GameObject once; it stays null if _labelMemberType is not assigned.
    /// </summary>
    void GetObject()
    {
        // 이미 정보가 있을 경우.
        if (_objectMemberType != null)
            return;
        if (_labelMemberType == null)
            return;
        _objectMemberType = _labelMemberType.gameObject;
    }


    void SetActiveMemberType(int _textCode)
    {
        if (_objectMemberType == null)
            return;
        if (_labelMemberType == null)
            return;

        // A zero text code hides the role label; any other code is shown as localized text.
        if (_textCode != 0)
        {
            _objectMemberType.SetActive(true);
            _labelMemberType.text = LocalTextData.GetLocalText((eTextCode)_textCode);
        }
        else
            _objectMemberType.SetActive(false);
    }

    void SetUserInfo(GuildMemberBasic _basic)
    {
        GetObject();
        GamePlayerInfoCardBasic cardInfo = _basic.GetPlayerInfoData();
        _labelname.text = cardInfo.GetPlayerName();
        // The level text is the localized level prefix followed by the number, so a prefix P and
        // level 12 give "P12".
        _labelLevel.text = String.Format("{0}{1}", LocalTextData.GetLocalText(eTextCode.eText_Level), cardInfo.GetPlayerLevel());

        // Only the master and sub-master positions get a role text; every other position passes
        // eText_None.
        switch (_basic.GetMemberType())
        {
            case GuildMemberPosition.GMP_MASTER:
                SetActiveMemberType((int)eTextCode.eText_Guild_Label_Master);
                break;
            case GuildMemberPosition.GMP_SUB_MASTER:
                SetActiveMemberType((int)eTextCode.eText_Guild_Label_SubMaster);
                break;
            default:
                SetActiveMemberType((int)eTextCode.eText_None);
                break;
        }

        gameObject.SendMessage("Sort");
    }
}
