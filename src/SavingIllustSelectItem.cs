/*
 * Draws one cell of the illustration selection grid and relays its clicks back to the grid. When a
 * row is filled, the grid sends the window reference, the entry, the info-button flag and the
 * current selection, in that order. SetIllustCharItem picks one of three layouts from the entry's
 * data. The stored entry is what both click handlers send back. Cells are recycled, so each fill
 * overwrites what the previous entry set.
 */
using UnityEngine;

public class SavingIllustSelectItem : MonoBehaviour {
    
    public GameObject           _objectCharInfoButton; // 캐릭터 정보 버튼
    public GameObject           _objectSelect;         // 선택된 아이템표시용 UI 
    public GameObject           _objectNone;

    public UILabel              _labelCharName;        // Char 이름
    public UILabel              _labelCampaignChar;    // 캠페인 Char 이름

    /// <summary>
    /// Local position and scale given to the character icon when it is created.
    /// </summary>
    public Vector3              _iconPos;
    public Vector3              _iconScale;

    private GameObject          _objectCharIcon;       // 캐릭터 아이콘
    private GameObject          _objectIllustSelectWindow; // 선택창

    private SavingIllustSelectBasic _savingIllustSelectBasic; // 캐릭터 아이템에 대한 정보

    void SetIllustSelectWindowObject(GameObject _object)
    {
        _objectIllustSelectWindow = _object;
    }

    void CreateCharIcon()
    {
        // The icon is created once and reused each time the recycled cell shows another entry.
        if (_objectCharIcon == null)
        {
            _objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)) as GameObject,
                                                         Vector3.zero, Quaternion.identity);

            Transform tf = _objectCharIcon.transform;
            tf.parent = transform;
            tf.localScale = _iconScale;
            tf.localPosition = _iconPos;
        }
    }

    void SetIllustCharItem(SavingIllustSelectBasic _basic) // 캐릭터 세팅해주는 곳
    {
        CreateCharIcon();

        _savingIllustSelectBasic = _basic;

        string _iconPath = string.Empty;

        // An entry with a real sprite name is drawn as a plain sprite. The icon, info button and
        // campaign label are hidden, and _objectNone loads that sprite path.
        if (_savingIllustSelectBasic._strSpriteName != "none") // 일러스트 이미지 표시
        {
            // Only the none and random marks get a localized label in this branch.
            if (_savingIllustSelectBasic._strSpriteName == IdleModeBasic.GetIdleModeDataBasicList()._idleModeNoneMark)
            {
                _labelCharName.text = LocalTextData.GetLocalText(1793);
            }

            if (_savingIllustSelectBasic._strSpriteName == IdleModeBasic.GetIdleModeDataBasicList()._idleModeRandomMark)
            {
                _labelCharName.text = LocalTextData.GetLocalText(623);
            }

            _objectCharIcon.SetActive(false);
            _objectCharInfoButton.SetActive(false);
            NGUITools.SetActive(_labelCampaignChar.gameObject, false);

            _objectNone.SetActive(true);
            _objectNone.SendMessage("ChangeSpriteByPath", _basic._strSpriteName);


        }
        else if (_savingIllustSelectBasic.GetCharCode() == 0 && _savingIllustSelectBasic.GetDesignCode() == 0) // 캠페인 캐릭터일 경우
        {
            // Reached when the sprite name is "none" and both codes are 0, which is how the window
            // builds its campaign-story and character-group entries. A group supplies its NPC name
            // and icon; otherwise the story data supplies them and the campaign label is shown.
            if (_savingIllustSelectBasic._charGroup != null) // 셰릴놈의 캐릭터그룹이라면?!
            {
                _labelCharName.text = _savingIllustSelectBasic._charGroup._npcName;
                _iconPath           = _savingIllustSelectBasic._charGroup._illustItemIcon;

                NGUITools.SetActive(_labelCampaignChar.gameObject, false);
            }
            else // 셰릴놈의 캠페인이라면?!
            {               
                _labelCharName.text = _savingIllustSelectBasic._storydataBasic._ararmCharacterName;
                _iconPath           = _savingIllustSelectBasic._storydataBasic._ararmIconFile;

                NGUITools.SetActive(_labelCampaignChar.gameObject, true);
            }

            _objectCharIcon.SetActive(true);
            _objectCharInfoButton.SetActive(false);
            _objectNone.SetActive(false);

            // The shared icon prefab is reduced to a plain picture: stars, type icon and level are
            // disabled and its collider is turned off.
            _objectCharIcon.SendMessage("DisableStar");
            _objectCharIcon.SendMessage("SetCharPath", _iconPath);
            _objectCharIcon.SendMessage("DisableCharTypeIcon");
            _objectCharIcon.SendMessage("OnColliderEnabled", false);
            _objectCharIcon.SendMessage("DisableLevel");
        }
        else // 일반 캐릭터
        {           
            _labelCharName.text = _savingIllustSelectBasic.GetName();

            // Without design data, the character's first design provides the icon.
            if (_savingIllustSelectBasic._designBasic == null) _iconPath = _savingIllustSelectBasic._charBasic.GetCharDesignBasic(0)._illustItemIcon;
            else _iconPath = _savingIllustSelectBasic._designBasic._illustItemIcon;

            _objectCharIcon.SetActive(true);
            // Only ordinary characters turn the info button on; the grid may still hide it
            // afterwards.
            _objectCharInfoButton.SetActive(true);
            _objectNone.SetActive(false);
            NGUITools.SetActive(_labelCampaignChar.gameObject, false);

            _objectCharIcon.SendMessage("DisableStar");
            _objectCharIcon.SendMessage("SetCharPath", _iconPath);
            _objectCharIcon.SendMessage("DisableCharTypeIcon");
            _objectCharIcon.SendMessage("OnColliderEnabled", false);
            _objectCharIcon.SendMessage("DisableLevel");
        }        
    }

    void SetInfoButton(bool _isActive) // 인포버튼 설정
    {
        // This only hides the button. Passing true leaves the button as SetIllustCharItem set it.
        if (!_isActive)
        {
            _objectCharInfoButton.SetActive(false);
        }
    }

    public void OnClickInfo()
    {
        // Clicks are ignored until the grid has registered itself, and while the grid is inactive.
        if (_objectIllustSelectWindow != null &&
            _objectIllustSelectWindow.activeInHierarchy)
        {
            _objectIllustSelectWindow.SendMessage("OnclickCharInfo", _savingIllustSelectBasic);
        }
    }

    public void OnClickSelect()
    {
        if (_objectIllustSelectWindow != null &&
            _objectIllustSelectWindow.activeInHierarchy)
        {
            // The grid stores the entry, forwards it to its parent window and refills all rows.
            _objectIllustSelectWindow.SendMessage("SetSelectCharIllust", _savingIllustSelectBasic);
        }
    }

    /// <summary>
    /// Codes, group reference and sprite name together tell entries apart. The campaign and group
    /// entries both use "none" as their sprite and differ only in _charGroup. The none and random
    /// marks differ by sprite name.
    /// </summary>
    void SetSelect(SavingIllustSelectBasic _basic)
    {
        // 현재 나와 같은 아이템일 경우
        if (_savingIllustSelectBasic.GetCharCode() == _basic.GetCharCode() && 
            _savingIllustSelectBasic.GetDesignCode() == _basic.GetDesignCode() &&
            _savingIllustSelectBasic._charGroup == _basic._charGroup &&
            _savingIllustSelectBasic._strSpriteName == _basic._strSpriteName)
        {
             _objectSelect.SetActive(true);
        }
        else
        {
            _objectSelect.SetActive(false);
        }
    }
}
