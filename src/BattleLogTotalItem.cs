/*
 * Fills one total row: the title, the guide button (shown unless the group index is -1), both
 * value texts and the gauge colours. When the guide button is clicked, the row sends its group
 * index upward.
 */
using UnityEngine;

public class BattleLogTotalItem : MonoBehaviour
{
    public GameObject   _objectParent;
    public GameObject   _objectBlueInfo;
    public GameObject   _objectRedInfo;
    public GameObject   _objectHowToStrongerButton;
    public UILabel      _labelInfoTitle;

    private BattleLogBasic _basic;

    private void SetBattleLogBasic(BattleLogBasic _logBasic)
    {
        _basic = _logBasic;

        _labelInfoTitle.text = _basic._elementName;

        if (_basic._howToStrongerGroupIndex != -1)
        {
            _objectHowToStrongerButton.SetActive(true);
        }
        else
        {
            _objectHowToStrongerButton.SetActive(false);
        }

        // Sort goes to this object's own components after the button's active state is set.
        gameObject.SendMessage("Sort");

        // Team
        _objectBlueInfo.SendMessage("SetValue",  _basic._blueElementValueText1);
        _objectRedInfo.SendMessage("SetValue",   _basic._redElementValueText1);

        if (_basic._ownerTeam == TeamType.TEAM_BLUE)
        {
            // A NaN owner value also gets yellow; every comparison with NaN is false, so without
            // the IsNaN test it would turn red. For example, 0.5 against 0.5 is yellow and 0.3
            // against 0.5 is red.
            if (_basic._blueElementValue1 >= _basic._redElementValue1 || float.IsNaN(_basic._blueElementValue1))
            {
                _objectBlueInfo.SendMessage("SetGagueYellow", _basic._blueElementValue1);
            }
            else
            {
                _objectBlueInfo.SendMessage("SetGagueRed", _basic._blueElementValue1);
            }

            _objectRedInfo.SendMessage("SetGagueYellow", _basic._redElementValue1);
        }
        else if(_basic._ownerTeam == TeamType.TEAM_RED)
        {
            if (_basic._redElementValue1 >= _basic._blueElementValue1 || float.IsNaN(_basic._redElementValue1))
            {
                _objectRedInfo.SendMessage("SetGagueYellow", _basic._redElementValue1);
            }
            else
            {
                _objectRedInfo.SendMessage("SetGagueRed", _basic._redElementValue1);
            }

            _objectBlueInfo.SendMessage("SetGagueYellow", _basic._blueElementValue1);
        }
    }

    public void OnClickHowToStronger() 
    {
        // The index is relayed to _objectParent by a message name that matches BattleLogItem's
        // handler.
        _objectParent.SendMessage("OnClickSendHowToStrongerGroupCode", _basic._howToStrongerGroupIndex);
    }
}
