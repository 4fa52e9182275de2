/*
 * Plays the union animation for a group of characters. SetUnionChar fills one card slot per
 * character and hides the unused slots. It shows the union set name and the joined character
 * names, and mirrors the widget for the red team.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GameWidgetUnionScene : MonoBehaviour {

    public GameObject _objectAnimationParent;
    public GameObject[] _objectCharList = null;
    public UILabel _labelSetName;
    public UILabel _labelCharName;
    public UISprite _spriteAdd1;
    public UISprite _spriteAdd2;
    public UISprite _spriteAdd3;

    TeamType _teamType;
    Transform _transform;
    Transform _transfromSetName;
    StringBuilder _sbCharNames = new StringBuilder();

    void SetUnionChar(List<BattleCharData> _unionCharList)
    {
        _objectAnimationParent.SetActive(true);

        string _setName = string.Empty;
        string _anotherPath = "×";

        // The builder is reused between calls, so its length is cleared first.
        _sbCharNames.Length = 0;

        // The slot array drives the loop, so characters beyond the slot count are not shown.
        for (int i = 0; i < _objectCharList.Length; ++i)
        {
            if (i < _unionCharList.Count)
            {
                _objectCharList[i].SetActive(true);
                _objectCharList[i].SendMessage("ChangeSpriteByPath", _unionCharList[i].GetCharDesignBasic()._uiCardImageName);
                _objectCharList[i].SendMessage("MakePixelPerfect");

                // The set name and the three add colours come from the first union set of the
                // first character that has one; later characters do not overwrite them.
                if (string.IsNullOrEmpty(_setName) == true)
                {
                    List<CharDeckSetBasic> _unionSetList = _unionCharList[i].GetUnionSetList();
                    if(_unionSetList.Count > 0)
                    {
                        _setName = _unionSetList[0]._name;
                        _spriteAdd1.color = GameUtil.GetStringByColor(_unionSetList[0]._animAddColor1);
                        _spriteAdd2.color = GameUtil.GetStringByColor(_unionSetList[0]._animAddColor2);
                        _spriteAdd3.color = GameUtil.GetStringByColor(_unionSetList[0]._animAddColor3);
                    }
                }

                _sbCharNames.Append(_unionCharList[i].GetChar()._name);
                // Names are joined with "×" between them, so three characters give "A×B×C".
                if (i + 1 < _unionCharList.Count)
                {
                    _sbCharNames.Append(_anotherPath);
                }

                // The team of the last shown character decides the facing. With an empty list, the
                // team from the previous call is kept.
                _teamType = _unionCharList[i].GetTeam();
            }
            else
            {
                _objectCharList[i].SetActive(false);
            }
        }

        _labelSetName.text = _setName;
        _labelCharName.text = _sbCharNames.ToString();

        if (_transform == null)
        {
            _transform = transform;
        }

        if (_transfromSetName == null)
        {
            _transfromSetName = _labelSetName.gameObject.transform;
        }

        // Red turns the widget 180° around Y and gives the set-name label the same 180° turn of
        // its own; any other team resets both to zero.
        if (_teamType == TeamType.TEAM_RED)
        {
            _transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
            _transfromSetName.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        }
        else
        {
            _transform.localEulerAngles = Vector3.zero;
            _transfromSetName.localEulerAngles = Vector3.zero;
        }
    }
}
