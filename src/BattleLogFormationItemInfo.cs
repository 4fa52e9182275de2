/*
 * Shows one side of a formation row as a value label plus two alternative gauges. Each colour call
 * shows its own gauge, hides the other and recolours the label to match, so only one gauge is
 * visible after either call.
 */
using UnityEngine;

public class BattleLogFormationItemInfo : MonoBehaviour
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
		_labelValue.text = _value;
	}
	
	private void SetGagueYellow(float _value)
	{
        _labelValue.gradientTop = _yellowTop;
        _labelValue.gradientBottom = _yellowBot;

        _objectGagueRed.SetActive(false);

        _objectGagueYellow.SetActive(true);
        // The passed value fills whichever gauge is now visible.
        _spriteGagueYellow.fillAmount = _value;
	}
	
	private void SetGagueRed(float _value)
	{
        _labelValue.gradientTop = _redTop;
        _labelValue.gradientBottom = _redBot;

        _objectGagueYellow.SetActive(false);

        _objectGagueRed.SetActive(true);
        _spriteGagueRed.fillAmount = _value;
	}
	
}
