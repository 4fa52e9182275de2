/*
 * Fills one attack-power log row in the same way as the character row. Each visible team panel
 * gets one gauge fraction (Value1) and two texts: Text1 as the rune attack power and Text2 as the
 * character attack power. A team with no nonzero character code has its panel hidden. Both icon
 * click handlers route into ShowCharViewer, which looks up the character card window.
 */
using UnityEngine;

public class BattleLogEquipItem : MonoBehaviour
{

    public UILabel _labelTitle;
    public GameObject _objectBlueInfo;
    public GameObject _objectRedInfo;

    /// <summary>
    /// Keeps the entry most recently passed to SetBattleLogBasic.
    /// </summary>
    private BattleLogBasic _logBasic;
    private GameObject _objectCharCardWindow = null;

    private void SetBattleLogBasic(BattleLogBasic _battleLogBasic)
    {
        _logBasic = _battleLogBasic;
        _labelTitle.text = _logBasic._elementName;

        if (_logBasic.GetCharCodeByTeam(TeamType.TEAM_BLUE) != 0)
        {
            _objectBlueInfo.SetActive(true);
            _objectBlueInfo.SendMessage("SetIncreaseAttackPowerGague", _logBasic._blueElementValue1);
            _objectBlueInfo.SendMessage("SetRuneAttackPowerValue", _logBasic._blueElementValueText1);
            _objectBlueInfo.SendMessage("SetCharAttackPowerValue", _logBasic._blueElementValueText2);
        }
        else
        {
            _objectBlueInfo.SetActive(false);
        }

        if (_logBasic.GetCharCodeByTeam(TeamType.TEAM_RED) != 0)
        {
            _objectRedInfo.SetActive(true);
            _objectRedInfo.SendMessage("SetIncreaseAttackPowerGague", _logBasic._redElementValue1);
            _objectRedInfo.SendMessage("SetRuneAttackPowerValue", _logBasic._redElementValueText1);
            _objectRedInfo.SendMessage("SetCharAttackPowerValue", _logBasic._redElementValueText2);
        }
        else
        {
            _objectRedInfo.SetActive(false);
        }
    }

    public void OnClickBlueCharIcon()
    {
        ShowCharViewer(TeamType.TEAM_BLUE);
    }

    public void OnClickRedCharIcon()
    {
        ShowCharViewer(TeamType.TEAM_RED);
    }

    /// <summary>
    /// The window is looked up by name only while still unset and while the finder exists, so once
    /// found it is reused on later clicks.
    /// </summary>
    void GetFindObject()
    {
        if (_objectCharCardWindow == null && FindObjectManager.instance != null)
        {
            _objectCharCardWindow = FindObjectManager.instance.GetObject("CharCardWindow");
        }
    }

    void ShowCharViewer(TeamType _type)
    {
        GetFindObject();
    }
}
