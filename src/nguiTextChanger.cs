/*
 * Sets a UILabel's text, color and gradient colors; SetText and SetNumberOfComma match the
 * messages nguiTextNumberRolling sends to its own GameObject.
 */
using UnityEngine;

public class nguiTextChanger : MonoBehaviour
{
    public UILabel _uiLabel;

    private void SetText(string _text)
    {
        _uiLabel.text = _text;
    }

    private void SetNumberOfComma(int _number)
    {
        // n0 groups digits with no decimals in the current culture, for example 1234567 becomes
        // 1,234,567.
        _uiLabel.text = string.Format("{0:n0}", _number);
    }

    private void SetTextColor(Color _color)
    {
        _uiLabel.color = _color;
    }

    private void SetTextTopGradation(Color _tC)
    {
        _uiLabel.gradientTop = _tC;
    }

    private void SetTextBottomGradation(Color _bC)
    {
        _uiLabel.gradientBottom = _bC;
    }
}
