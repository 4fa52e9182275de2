/*
 * Displays a bonus tooltip from a ResultBonusData. Every field, including those with zero values,
 * becomes a name label and a number label. The background sprite grows by one line per field, and
 * ShowTooltipPosition places the box relative to a given point.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class ResultBonusTooltip : MonoBehaviour
{
    public Transform _transformTooltip;
    public UISprite _spriteTooltip;
    public UILabel _labelName;
    public UILabel[] _labelValueName;
    public UILabel[] _labelValueNumber;
    public Vector2 _normalSize;
    public float _lineHeight;
    private ArrayList _valueNameList = new ArrayList();

    private ArrayList _valueNumberList = new ArrayList();

    //-------------------------------------------
    private void OnDisable()
    {
        // While LoadingManager.IsNotChangeLevel() returns true, the tooltip is left as it is;
        // otherwise disabling this component hides it.
        if (LoadingManager.IsNotChangeLevel() == true)
            return;

        _transformTooltip.gameObject.SetActive(false);
    }

    private void CloseTooltip()
    {
        _transformTooltip.gameObject.SetActive(false);
    }

    private void ShowTooltip(ResultBonusData _resultBonusData)
    {
        _transformTooltip.gameObject.SetActive(true);

        _labelName.text = _resultBonusData.GetBonusTitle();

        _valueNameList.Clear();
        _valueNumberList.Clear();

        Dictionary<string, float> _BonusFieldList = _resultBonusData.GetBonusFieldList();
        foreach (var _pair in _BonusFieldList)
        {
            _valueNameList.Add(_pair.Key);
            _valueNumberList.Add(_pair.Value);
        }

        _spriteTooltip.height = (int)(_normalSize.y + (_lineHeight * _valueNameList.Count));
        int _index = 0;

        foreach (var _label in _labelValueName)
        {
            if (_index < _valueNameList.Count)
            {
                _label.gameObject.SetActive(true);
                _label.text = (string)_valueNameList[_index++];
            }
            else
            {
                _label.gameObject.SetActive(false);
            }
        }

        _index = 0;
        var _plusString = "+";
        var _percentFundString = "%";

        foreach (var _label in _labelValueNumber)
        {
            if (_index < _valueNumberList.Count)
            {
                _label.gameObject.SetActive(true);
                // Values are fractions shown as percentages with up to two decimals, so 0.125
                // becomes "+12.5%" and 0.1 becomes "+10%". The cast works because the list holds
                // boxed floats taken from the dictionary.
                _label.text = _plusString + ((float)_valueNumberList[_index++] * 100.0f).ToString("0.##") + _percentFundString;
            }
            else
            {
                _label.gameObject.SetActive(false);
            }
        }
    }

    private void ShowTooltipPosition(Vector3 _position)
    {
        // The y offset uses the sprite height that ShowTooltip sets, so call this after
        // ShowTooltip for the current data.
        _transformTooltip.localPosition = _position + new Vector3(-158.0f, _spriteTooltip.height + 36.0f, 0.0f);
    }
}
