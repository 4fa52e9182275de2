/*
 * Fills one formation row: both sides get their Text1 label, then Value1 sets each side's gauge
 * and colour as seen from the owner team.
 */
using UnityEngine;

public class BattleLogFormationItem : MonoBehaviour
{
    public GameObject _objectBlueInfo;
    public GameObject _objectRedInfo;
    public UILabel    _labelInfoTitle;

    private BattleLogBasic _basic;

    private void SetBattleLogBasic(BattleLogBasic _logBasic)
    {
        _basic = _logBasic;

        _labelInfoTitle.text = _basic._elementName;

        _objectBlueInfo.SendMessage("SetValue", _basic._blueElementValueText1);
        _objectRedInfo.SendMessage("SetValue", _basic._redElementValueText1);

        // The owner's gauge is yellow when its value is at least the opponent's, otherwise red,
        // and the opponent is always yellow. For example, owner blue at 0.4 against red at 0.6
        // gives blue a red gauge. An owner that is neither team sets no gauge.
        if (_basic._ownerTeam == TeamType.TEAM_BLUE)
        {
            if (_basic._blueElementValue1 >= _basic._redElementValue1)
            {
                _objectBlueInfo.SendMessage("SetGagueYellow", _basic._blueElementValue1);
            }
            else
            {
                _objectBlueInfo.SendMessage("SetGagueRed", _basic._blueElementValue1);
            }

            _objectRedInfo.SendMessage("SetGagueYellow", _basic._redElementValue1);
        }
        else if (_basic._ownerTeam == TeamType.TEAM_RED)
        {
            if (_basic._redElementValue1 >= _basic._blueElementValue1)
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
}
