/*
 * Shows one side of a total row. SetGagueYellow and SetGagueRed each show their own gauge, hide
 * the other, fill it with the given fraction and recolour the value label, so only one gauge is
 * visible after either call.
 */
using UnityEngine;

public class BattleLogTotalItemInfo : MonoBehaviour
{
    public UILabel          _labelValue;

    public GameObject       _objectGagueYellow;
    public UISprite         _spriteGagueYellow;

    public GameObject       _objectGagueRed;
    public UISprite         _spriteGagueRed;

    public Color _yellowTop;
    public Color _yellowBot;
    public Color _redTop;
    public Color _redBot;

    private void SetValue(string _value)
    { 
        // The text is set independently of the gauge colour calls.
        _labelValue.text = _value;
    }

    private void SetGagueYellow(float _value)
    {
        _labelValue.gradientTop    = _yellowTop;
        _labelValue.gradientBottom = _yellowBot;

        _objectGagueRed.SetActive(false);

        _objectGagueYellow.SetActive(true);
        _spriteGagueYellow.fillAmount = _value;
    }

    private void SetGagueRed(float _value)
    {
        _labelValue.gradientTop    = _redTop;
        _labelValue.gradientBottom = _redBot;

        _objectGagueYellow.SetActive(false);

        _objectGagueRed.SetActive(true);
        _spriteGagueRed.fillAmount = _value;
    }
}
