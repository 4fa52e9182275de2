/*
 * Shows one slot in the illustration grid: the character icon, name, voice marker and selection
 * highlight for one IllustrationSelectBasic entry. The grid fills a slot by calling
 * SetIllustChangeWindowObject, SetTabType, SetCharGroup, SetCampaingCharItem, SetIllustCharItem
 * and SetSelect in that order. SetIllustCharItem reads the mode, story data and group stored by
 * the earlier calls. Clicks are forwarded to the object passed in SetIllustChangeWindowObject,
 * which the grid sets to its own GameObject.
 */
using UnityEngine;

public class IllustrationCharGridItem : MonoBehaviour
{
    public GameObject _objectCharInfoButton;
    public GameObject _objectSelect;
    public GameObject _objectVoiceIcon;
    public UILabel _labelCharName;
    public UILabel _labelCampaignChar;
    public Vector3 _iconPos;
    public Vector3 _iconScale;

    private GameObject _objectCharIcon;
    private GameObject _objectIllustChangeWindow;
    private CharGroup _gruop;
    private StoryDataBasic _storyDataBasic;
    private IllustrationSelectBasic _illustrationBasic;
    private IllustrationTabType _type;

    // == == == == == == == == == == == == == == == == == 

    void SetIllustChangeWindowObject(GameObject _object)
    {
        _objectIllustChangeWindow = _object;
    }

    void SetTabType(IllustrationTabType _ty)
    {
        _type = _ty;
    }

    /// <summary>
    /// Creates the icon only once, so a slot that the wrap content recycles for other entries
    /// reuses the same icon.
    /// </summary>
    void CreateCharIcon()
    {
        if (_objectCharIcon == null)
        {
            _objectCharIcon = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
            Transform objectTransform = _objectCharIcon.transform;
            objectTransform.parent = base.transform;
            objectTransform.localScale = _iconScale;
            objectTransform.localPosition = _iconPos;
        }
    }

    void SetCharGroup(CharGroup _groupBasic)
    {
        _gruop = _groupBasic;
    }

    void SetCampaingCharItem(StoryDataBasic _storyBasic)
    {
        _storyDataBasic = _storyBasic;
    }

    void SetIllustCharItem(IllustrationSelectBasic _basic)
    {
        CreateCharIcon();
        _illustrationBasic = _basic;

        string strPrefeb = "none";
        // Character code 0 with design code 0 marks the empty entry at the head of the list. In
        // main lobby mode it shows the campaign story character; in other modes it shows the
        // default character group's NPC, and it has no info button.
        if (_illustrationBasic.GetCharCode() == 0 && _illustrationBasic.GetDesignCode() == 0)
        {
            string StrIconFile = string.Empty;
            if(_type == IllustrationTabType.ITT_MAIN_LOBBY)
            {

                _labelCharName.text = _storyDataBasic._ararmCharacterName;
                strPrefeb = _storyDataBasic._ararmCharacterFile;
                StrIconFile = _storyDataBasic._ararmIconFile;

                NGUITools.SetActive(_labelCampaignChar.gameObject, true);
            }
            else
            {
                _labelCharName.text = _gruop._npcName;
                strPrefeb = _gruop._npcPrefeb;
                StrIconFile = _gruop._illustItemIcon;

                NGUITools.SetActive(_labelCampaignChar.gameObject, false);
            }


            _objectCharIcon.SetActive(true);
            _objectCharInfoButton.SetActive(false);
            _objectCharIcon.SendMessage("DisableStar");
            _objectCharIcon.SendMessage("SetCharPath", StrIconFile);
            _objectCharIcon.SendMessage("DisableCharTypeIcon");
            _objectCharIcon.SendMessage("OnColliderEnabled", false);
            _objectCharIcon.SendMessage("DisableLevel");

        }
        else
        {
            _labelCharName.text = _illustrationBasic.GetName();
            strPrefeb = _illustrationBasic._designBasic._npcPrefeb;
            _objectCharIcon.SetActive(true);
            _objectCharInfoButton.SetActive(true);
            NGUITools.SetActive(_labelCampaignChar.gameObject, false);
            _objectCharIcon.SendMessage("DisableStar");
            _objectCharIcon.SendMessage("SetCharPath", _illustrationBasic._designBasic._illustItemIcon);
            _objectCharIcon.SendMessage("DisableCharTypeIcon");
            _objectCharIcon.SendMessage("OnColliderEnabled", false);
            _objectCharIcon.SendMessage("DisableLevel");
        }

        // The voice marker depends on the prefab name, which is still "none" if neither branch set
        // it.
        _objectVoiceIcon.SetActive(CharacterVoiceData.IsVoiceFileNameList(strPrefeb));
    }


    public void OnClickInfo()
    {
        // Clicks do nothing until the window object is set, or while it is inactive in the
        // hierarchy.
        if (_objectIllustChangeWindow == null)
            return;

        if (_objectIllustChangeWindow.activeInHierarchy == false)
            return;

        _objectIllustChangeWindow.SendMessage("OnclickCharInfo", _illustrationBasic);
    }

    public void OnClickSelect()
    {
        if (_objectIllustChangeWindow == null)
            return;

        if (_objectIllustChangeWindow.activeInHierarchy == false)
            return;

        _objectIllustChangeWindow.SendMessage("SetSelectCharIllust", _illustrationBasic);
    }

    void SetSelect(IllustrationSelectBasic _basic)
    {
        // Highlights the slot whose character and design codes both match the selection. When the
        // grid's Find finds no match, it returns a default entry with codes 0 and 0, so the empty
        // leading entry gets the highlight.
        if (_illustrationBasic.GetCharCode() == _basic.GetCharCode() && _illustrationBasic.GetDesignCode() == _basic.GetDesignCode())
        {
            _objectSelect.SetActive(true);
        }
        else
        {
            _objectSelect.SetActive(false);
        }
    }

    
}
