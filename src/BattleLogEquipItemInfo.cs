/*
 * Draws one team's side of an attack-power row: a character icon, one gauge and two labels that
 * resize to fit their text.
 */
using UnityEngine;

public class BattleLogEquipItemInfo : MonoBehaviour
{
    public GameObject   _objectCharIcon;

    public UILabel      _labelCharAttackPower;
    public UILabel      _labelRuneAttackPower;

    public UISprite     _spriteIncreaseAttackPowerGague;

    private void SetCharIcon(BattleCharData _battleCharData)
    {
        // A null record hides the icon and logs; otherwise the icon switches to the character
        // design's icon path.
        if (_battleCharData == null)
        {
            _objectCharIcon.SetActive(false);
            GameUtil.Log("BattleLogEquipItemInfo  [ null ] BattleCharData : " + _battleCharData);
        }
        else
        { 
            _objectCharIcon.SetActive(true);
            _objectCharIcon.SendMessage("ChangeSpriteByPath", _battleCharData.GetCharDesignBasic()._uiIconImageName);
        }
    }

    private void SetIncreaseAttackPowerGague(float _value)
    {
        _spriteIncreaseAttackPowerGague.fillAmount = _value;
    }

    private void SetRuneAttackPowerValue(string _value)
    { 
        // A value of "12" shows as "(+12)"; AssumeNaturalSize then resizes the label to that text.
        _labelRuneAttackPower.text = string.Format("(+{0})", _value);
        _labelRuneAttackPower.AssumeNaturalSize();
    }

    private void SetCharAttackPowerValue(string _value)
    { 
        string sPlus = "+";
        // A value of "12" shows as "+12".
        _labelCharAttackPower.text = sPlus + _value;
        _labelCharAttackPower.AssumeNaturalSize();
    }
}
