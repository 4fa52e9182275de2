/*
 * Holds and displays campaign result bonus tooltips. ResultCampaignTooltip is a plain holder of a
 * title, an info string and named integer fields. CampaignResultTooltip reads a ResultBonusData
 * and drops its zero-valued fields. It then fills paired name and number label arrays, sizes the
 * background sprite by the number of kept fields, and places the tooltip relative to a given
 * point.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class ResultCampaignTooltip
{
    private string _title;
    private string _info;
    private Dictionary<string, int> _field = new Dictionary<string, int>();

    public ResultCampaignTooltip(string _titleText, string _infoText)
    {
        _title = _titleText;
        _info = _infoText;
    }

    public void AddField(string _key, int _value)
    {
        // Dictionary.Add throws ArgumentException when the key is already present, so each field
        // name can be added only once.
        _field.Add(_key, _value);
    }

    public string GetTitle()
    {
        return _title;
    }

    public string GetInfo()
    {
        return _info;
    }

    public Dictionary<string, int> GetBonusFieldList()
    {
        // Returns the stored dictionary itself, so a caller that changes it changes this tooltip's
        // fields.
        return _field;
    }
}

public class CampaignResultTooltip : MonoBehaviour
{
    public Transform _transformTooltip;
    public UISprite _spriteTooltip;
    public UILabel _labelName;
    public UILabel _labelSubTitle;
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
        // otherwise disabling this component also hides it.
        if (LoadingManager.IsNotChangeLevel() == true)
            return;

        _transformTooltip.gameObject.SetActive(false);
    }

    private void CloseCampaignTooltip()
    {
        _transformTooltip.gameObject.SetActive(false);
    }

    private void ShowCampaignTooltip(ResultBonusData _resultBonusData)
    {
        _transformTooltip.gameObject.SetActive(true);

        _labelName.text = _resultBonusData.GetBonusTitle();
        _labelSubTitle.text = _resultBonusData.GetSubTitle();

        _valueNameList.Clear();
        _valueNumberList.Clear();

        var _BonusFieldList = _resultBonusData.GetBonusFieldList();
        int _index;

        // Zero values are skipped with their names, so each number label stays beside its name.
        foreach (var _pair in _BonusFieldList)
        {
            if (_pair.Value == 0)
                continue;
            _valueNameList.Add(_pair.Key);
            _valueNumberList.Add(_pair.Value);
        }

        // Height grows by one line per kept field, so normalSize.y 60, lineHeight 20 and three
        // fields give 120. Fields beyond the number of labels still add height but get no label.
        _spriteTooltip.height = (int)(_normalSize.y + (_lineHeight * _valueNameList.Count));

        _index = 0;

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
        var _percentFundString = LocalTextData.GetLocalText(38);

        foreach (var _label in _labelValueNumber)
        {
            if (_index < _valueNumberList.Count)
            {
                _label.gameObject.SetActive(true);
                _label.text = _valueNumberList[_index++] + _percentFundString;
            }
            else
            {
                _label.gameObject.SetActive(false);
            }
        }
    }

    private void ShowTooltipPosition(Vector3 _position)
    {
        // The sprite height is added to y, so a taller tooltip is raised further above the given
        // point; x is shifted 230 to the left.
        _transformTooltip.localPosition = _position + new Vector3(-230.0f, _spriteTooltip.height + 50.0f, 0.0f);
    }
}
