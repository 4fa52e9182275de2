/*
 * One row of a raid party's member list, showing the leader character icon, member name, leader
 * badge, damage with a share bar, and an optional ban button. Awake creates the character icon
 * once. OnEnable hides both the content and the empty message until SetData or SetEmpty is called.
 * Row clicks, damage help and a confirmed ban are forwarded to the event trigger object, the first
 * and last with the member's owner index. A ban first goes through a yes/no message box given this
 * object, and OnMsgOk then forwards it.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidMemberInfoItem
using System;
using Object = UnityEngine.Object;

public class PartyRaidMemberInfoItem : MonoBehaviour
{
    public GameObject _objectMemberInfo;
    public GameObject _objectEmptyMessage;
    public GameObject _objectLeaderIcon;
    public GameObject _objectMemberName;
    public GameObject _objectMemberNameSort;
    public UIProgressBar _uiProgressBar;
    public GameObject _objectDamageText;     // 대미지
    public Color _damageTextEnableColor;
    public Color _damageTextDisableColor;
    public GameObject _objectBanButton;

    /// <summary>
    /// Despite the name, these set the local position and scale of the character icon created in
    /// Awake.
    /// </summary>
    public Vector3 _leaderIconPos;
    public Vector3 _leaderIconScale;
    
    GameObject _objectEventTrigger;
    PartyRaidMemberInfo _partyRaidMemberInfo;
	GameObject _objectCharIcon;
    
    /// <summary>
    /// Uses the record stored by SetData, so the row must have been filled first.
    /// </summary>
    public void OnClickUserInfo()
    {
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnUserInfo", _partyRaidMemberInfo._ownerIndex);
        }
    }
    public void OnClickBanMember()
    {
        // Text 6555 has "@" replaced by the member name, and this object is passed to the box
        // along with the yes/no type.
        if(FindObjectManager.instance)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6555).Replace("@",_partyRaidMemberInfo._memberName), gameObject, MsgBoxType.MSG_YESNO));
    }
    public void OnClickDamageHelp()
    {
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnCutLineDamageTooltip");
        }
    }
    void Awake()
    {
		// The icon is parented under the member info object, so hiding that object also hides the
		// icon.
		_objectCharIcon = Object.Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		var _tf = _objectCharIcon.transform;
		_tf.parent = _objectMemberInfo.transform;
		_tf.localScale = _leaderIconScale;
		_tf.localPosition = _leaderIconPos;
		_tf.localRotation = Quaternion.identity;
    }
    void OnEnable()
    {
        _objectMemberInfo.SetActive(false);
        _objectEmptyMessage.SetActive(false);
    }
    void OnMsgOk()
    {
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnBanMember", _partyRaidMemberInfo._ownerIndex);
        }
    }
	/// <summary>
	/// A "no" answer does nothing.
	/// </summary>
	void OnMsgX()
	{
	}
    void SetEventTrigger(GameObject _objectEventTrigger)
    {
        this._objectEventTrigger = _objectEventTrigger;
    }
    void SetData(PartyRaidMemberInfo _info)
    {
        _partyRaidMemberInfo = _info;
        _objectMemberInfo.SetActive(true);
        _objectEmptyMessage.SetActive(false);
        // The icon is drawn disabled when the member's _isPlay flag is false.
        SetLeaderChar(_info._leaderCharCode, _info._leaderFrameCode, _info._leaderCostumeCode, !_info._isPlay);

        _objectLeaderIcon.SetActive(_info._isPartyLeader);
        _objectMemberName.SendMessage("SetText", _info._memberName);
		// Sort is sent after the name text changes.
		_objectMemberNameSort.SendMessage("Sort");
        
        _objectDamageText.SendMessage("SetText", _info._damage.ToString());
        // The share is damage divided by total damage, computed in float so integer division does
        // not truncate it, and clamped to 0 to 1; for example, 250 of 1000 gives 0.25. A total of
        // 0 or less gives 0 and avoids dividing by zero.
        _uiProgressBar.value = _info._totalDamage <= 0 ? 0 : Mathf.Min(1.0f, Mathf.Max(0,(_info._damage / (float)_info._totalDamage)));
        _objectDamageText.SendMessage("SetTextColor", _info._isDamageCutLine ? _damageTextEnableColor : _damageTextDisableColor);
    }
    void SetBanButton(bool _isBanPossible)
    {
        _objectBanButton.SetActive(_isBanPossible);
    }
    void SetEmpty()
    {
        _objectMemberInfo.SetActive(false);
        _objectEmptyMessage.SetActive(true);
    }

    void SetLeaderChar(int _charCode, int _frameCode, int _costumeCode, bool _isDiable)
    {
        // An unknown character code hides the icon, and nothing further is set.
        CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_charCode);
        if (_charBasic == null)
        {
            _objectCharIcon.SetActive(false);
            return;
        }
        
        _objectCharIcon.SetActive(true);
        _objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_costumeCode)._uiIconImageName);
        _objectCharIcon.SendMessage("SetDisable", _isDiable);
        _objectCharIcon.SendMessage("SetStar", _charBasic);
        _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
        _objectCharIcon.SendMessage("SetFrame", _frameCode);
        _objectCharIcon.SendMessage("DisableLevel");        
    }
}
