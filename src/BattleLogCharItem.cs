/*
 * Fills one character log row. The title comes from the entry's element name. Each team's info
 * panel is shown only when the entry gives a nonzero character code for that team. A shown panel
 * receives, in order, its team, the character design, two gauge fractions and their two texts; a
 * hidden panel keeps whatever it last displayed.
 */
using UnityEngine;

public class BattleLogCharItem : MonoBehaviour
{
    public UILabel      _labelTitle;
    public GameObject   _objectBlueInfo;
    public GameObject   _objectRedInfo;

    private void SetBattleLogBasic(BattleLogBasic _logBasic)
    {               
        _labelTitle.text = _logBasic._elementName;

        if (_logBasic.GetCharCodeByTeam(TeamType.TEAM_BLUE) != 0)
        {
            // The panel is activated before any message goes to it, and the team is sent before
            // the icon because the receiver picks its icon by the stored team.
            _objectBlueInfo.SetActive(true);
            _objectBlueInfo.SendMessage("SetTeamType", TeamType.TEAM_BLUE);
            _objectBlueInfo.SendMessage("SetCharIcon", _logBasic.GetCharDesignBasicByTeam(TeamType.TEAM_BLUE));

            // Value1 drives the added-damage gauge and Value2 the damage-received gauge, while the
            // Text fields carry the matching labels.
            _objectBlueInfo.SendMessage("SetAddedDamageGague",   _logBasic._blueElementValue1);
            _objectBlueInfo.SendMessage("SetDamageReceivedGague", _logBasic._blueElementValue2);

            _objectBlueInfo.SendMessage("SetAddedDamageValue", _logBasic._blueElementValueText1);
            _objectBlueInfo.SendMessage("SetDamageReceivedValue", _logBasic._blueElementValueText2);
        }
        else
        {
            _objectBlueInfo.SetActive(false);
        }

        if (_logBasic.GetCharCodeByTeam(TeamType.TEAM_RED) != 0)
        {
            _objectRedInfo.SetActive(true);
            _objectRedInfo.SendMessage("SetTeamType", TeamType.TEAM_RED);
            _objectRedInfo.SendMessage("SetCharIcon", _logBasic.GetCharDesignBasicByTeam(TeamType.TEAM_RED));

            _objectRedInfo.SendMessage("SetAddedDamageGague", _logBasic._redElementValue1);
            _objectRedInfo.SendMessage("SetDamageReceivedGague", _logBasic._redElementValue2);

            _objectRedInfo.SendMessage("SetAddedDamageValue", _logBasic._redElementValueText1);
            _objectRedInfo.SendMessage("SetDamageReceivedValue", _logBasic._redElementValueText2);
        }
        else
        {
            _objectRedInfo.SetActive(false);
        }
    }
}
