/*
 * One slot in the usable-character grid: it owns a hidden character icon created in Awake and
 * toggles overlay objects for the selected, disabled, release and empty states. The container
 * sends SetEventTrigger and SetTeamType, then one of the SetCharIcon overloads, which push the
 * stored trigger and team-dependent art into the inner icon by SendMessage.
 */
using UnityEngine;

public class ArenaBattleUsableCharIcon : MonoBehaviour {
    public GameObject _objectSelect;
    public GameObject _objectDisable;
    public GameObject _objectReleaseText;
    public GameObject _objectEmpty;
    
    public Vector3 _iconScale;

    private TeamType _teamType;
    /// <summary>
    /// Child character icon, created and hidden in Awake; SetEmpty hides it and SetCharIcon shows
    /// it again.
    /// </summary>
    private GameObject _objectCharIcon;
    
    private GameObject _objectEventTrigger;
    
    private void Awake() {
        _objectCharIcon = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, 
                                                    Vector3.zero, Quaternion.identity);
        
        Transform instanceTransform = _objectCharIcon.transform;
        instanceTransform.parent = transform;
        instanceTransform.localScale = _iconScale;
        instanceTransform.localPosition = Vector3.zero;
        
        _objectCharIcon.SetActive(false);
    }

    void SetEventTrigger(GameObject _objectEventTrigger) {
        this._objectEventTrigger = _objectEventTrigger;
    }

    void SetSelect(bool _isSet) {
        _objectSelect.SetActive(_isSet);
    }

    /// <summary>
    /// Disabling also hides the select and release overlays, so the container's disabled case needs
    /// no further messages.
    /// </summary>
    void SetDisable(bool _isSet) {
        _objectDisable.SetActive(_isSet);
        
        _objectSelect.SetActive(false);
        _objectReleaseText.SetActive(false);
    }

    /// <summary>
    /// The release text and the disable overlay are switched on or off together.
    /// </summary>
    void SetReleaseText(bool _isSet) {
        _objectReleaseText.SetActive(_isSet);
        _objectDisable.SetActive(_isSet);
    }
    
    void SetEmpty() {
        _objectEmpty.SetActive(true);
        
        _objectCharIcon.SetActive(false);
        
        SetSelect(false);
        SetDisable(false);
        SetReleaseText(false);
    }

    void SetTeamType(int _teamType) {
        this._teamType = (TeamType)_teamType;
    }

    /// <summary>
    /// Blue always uses the normal image; other teams use the R image unless it is the literal
    /// "none", in which case they fall back to the normal one.
    /// </summary>
    string GetUiIconImage(CharDesignBasic _designBasic)
    {
        if (_teamType == TeamType.TEAM_BLUE)
            return _designBasic._uiIconImageName;

        if (_designBasic._uiIconImageNameR != "none")
            return _designBasic._uiIconImageNameR;

        return _designBasic._uiIconImageName;
    }

    /// <summary>
    /// Mirrors GetUiIconImage: rotation is requested exactly when a non-blue team falls back to the
    /// normal image.
    /// </summary>
    bool IsRotate(CharDesignBasic _designBasic)
    {
        if (_teamType == TeamType.TEAM_BLUE)
            return false;

        if (_designBasic._uiIconImageNameR != "none")
            return false;

        return true;
    }

    /// <summary>
    /// Shows an owner inventory character and uses its inventory index as the icon's unique index;
    /// if no CharBasic is found, only the empty overlay is hidden.
    /// </summary>
    void SetCharIcon(CharInvenBasic _charInvenBasic) {
        _objectEmpty.SetActive(false);
        
        CharBasic charBasic = _charInvenBasic.GetCharBasic();
        if(charBasic == null)
            return;
        
        _objectCharIcon.SetActive(true);
        
        _objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
        _objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
        _objectCharIcon.SendMessage("SetStar", charBasic);
        _objectCharIcon.SendMessage("SetCharPath", GetUiIconImage(_charInvenBasic.GetCharDesignBasic()));
        _objectCharIcon.SendMessage("SetCharRotate", IsRotate(_charInvenBasic.GetCharDesignBasic()));
        _objectCharIcon.SendMessage("SetCharType", charBasic._type);
        _objectCharIcon.SendMessage("SetDisable", false);
        _objectCharIcon.SendMessage("SetUsable", true);

        _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), charBasic._growthInfo._maxLevel));
        _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
        
        _objectCharIcon.SendMessage("SetRune", _charInvenBasic);
    }

    /// <summary>
    /// Shows battle data, using the character code as the unique index and the costume code to pick
    /// the design art.
    /// </summary>
    void SetCharIcon(SimpleBattleData _simpleBattleData) {
        _objectEmpty.SetActive(false);
        
        CharBasic charBasic = _simpleBattleData.GetCharBasic();
        if(charBasic == null)
            return;

        CharDesignBasic charDesignBasic = charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode);

        _objectCharIcon.SetActive(true);
        
        _objectCharIcon.SendMessage("SetUniqueIndex", (uint)_simpleBattleData._code);
        _objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
        _objectCharIcon.SendMessage("SetStar", charBasic);
        _objectCharIcon.SendMessage("SetCharPath", GetUiIconImage(charDesignBasic));
        _objectCharIcon.SendMessage("SetCharRotate", IsRotate(charDesignBasic));
        _objectCharIcon.SendMessage("SetCharType", charBasic._type);
        _objectCharIcon.SendMessage("SetDisable", false);
        _objectCharIcon.SendMessage("SetUsable", true);

        _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_simpleBattleData._level, charBasic._growthInfo._maxLevel));
        _objectCharIcon.SendMessage("SetSkillLevel", _simpleBattleData.GetTotalSkillLevel());
        
        _objectCharIcon.SendMessage("SetRuneBySimpleBattleData", _simpleBattleData);
    }
}
