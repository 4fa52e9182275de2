/*
 * Draws one team's side of a character log row: an icon, two fill gauges and two labels, each set
 * by its own message. SetTeamType must arrive before SetCharIcon, because the icon choice reads
 * the stored team.
 */
using UnityEngine;

public class BattleLogCharItemInfo : MonoBehaviour
{
    public GameObject   _objectCharIcon;

    public UILabel      _labelAddedDamage;
    public UILabel      _labelDamageReceived;

    public UISprite     _spriteAddedDamageGague;
    public UISprite     _spriteDamageReceivedGague;

    private Transform   _iconTransform = null;
    /// <summary>
    /// Holds the enum's zero value until SetTeamType runs, so an icon set earlier is chosen as if
    /// for that value.
    /// </summary>
    private TeamType    _teamType;

    private void SetTeamType(TeamType _type)
    {
        _teamType = _type;
    }
    
    private void SetCharIcon(CharDesignBasic _designBasic)
    {
        if (_designBasic == null)
        {
            _objectCharIcon.SetActive(false);
            GameUtil.Log("BattleLogcharItemInfo  [ null ] GetCharDesignBasic :  = " + _designBasic);
        }
        else
        {
            string icon = _designBasic._uiIconImageName;
            // Red sides use their own image unless the design marks it "none". For example, a red
            // design whose red name is "none" falls back to the shared icon name.
            if (_teamType == TeamType.TEAM_RED && _designBasic._uiIconImageNameR != "none") 
            {
                icon = _designBasic._uiIconImageNameR;
            }

            _objectCharIcon.SetActive(true);
            _objectCharIcon.SendMessage("ChangeSpriteByPath", icon);
        }
    }
    
    private void SetAddedDamageGague(float _value)
    {
        // fillAmount is the filled fraction of the sprite, from 0 for empty to 1 for full.
        _spriteAddedDamageGague.fillAmount = _value;
    }

    private void SetDamageReceivedGague(float _value)
    {
        _spriteDamageReceivedGague.fillAmount = _value;
    }
    
    private void SetAddedDamageValue(string _value)
    {
        _labelAddedDamage.text = _value;
    }

    private void SetDamageReceivedValue(string _value)
    {
        _labelDamageReceived.text = _value;
    }

    private void SetCharRotate(bool _rotate) 
    {
        // The icon transform is fetched on the first call and cached for later ones.
        if (_iconTransform == null)
        {
            _iconTransform = _objectCharIcon.transform;
        }

        if (_rotate)
        {
            // A 180 degree turn about Y mirrors the icon horizontally; false restores the
            // unrotated pose.
            _iconTransform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        }
        else
        {
            _iconTransform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
    }
}
