/*
 * BattleLogBasic is one log entry: a title, per-team fractions and texts in two slots, a guide
 * group index and per-team summary data. BattleLogItem is a pooled row that activates only the
 * child view for the entry's tab type and passes the entry to it. It also relays a guide group
 * index from that child up to the event target set by the grid.
 */
using UnityEngine;

public class BattleLogBasic
{       
    /// <summary>
    /// Formation and total views colour their gauges from this team's side.
    /// </summary>
    public TeamType         _ownerTeam;                 

    public BattleLogTabType _logTabType; 

    public string       _elementName              = string.Empty;
    public string       _blueElementValueText1    = string.Empty;
    public float        _blueElementValue1        = 0;

    public string       _blueElementValueText2    = string.Empty;
    public float        _blueElementValue2        = 0;


    public string       _redElementValueText1     = string.Empty;
    public float        _redElementValue1         = 0;

    public string       _redElementValueText2     = string.Empty;  
    public float        _redElementValue2         = 0;            

    /// <summary>
    /// -1 hides the guide button in the total view; any other value is sent upward when the button
    /// is clicked.
    /// </summary>
    public int          _howToStrongerGroupIndex  = 0;

    /// <summary>
    /// Not set by the constructor, so character lookups return 0 or null until these are assigned.
    /// </summary>
    public SummaryData  _blueSummaryData          = null;
    public SummaryData  _redSummaryData           = null;

    public BattleLogBasic( TeamType _ownerTeamType, 
                           BattleLogTabType _tabType,
                           string _eName, 
                           string _bElementValueText1, 
                           float _bElementValue1, 
                           string _bElementValueText2,
                           float _bElementValue2, 
                           string _rElementValueText1, 
                           float _rElementValue1, 
                           string _rElementValueText2,
                           float _rElementValue2,
                           int _strongerGroupIndex )
    {
        _ownerTeam               = _ownerTeamType;

        _logTabType              = _tabType;

        _elementName             = _eName;

        _blueElementValueText1    = _bElementValueText1;
        _blueElementValue1       = _bElementValue1;

        _blueElementValueText2    = _bElementValueText2;
        _blueElementValue2       = _bElementValue2;

        _redElementValueText1    = _rElementValueText1;
        _redElementValue1        = _rElementValue1;

        _redElementValueText2    = _rElementValueText2;
        _redElementValue2        = _rElementValue2;

        _howToStrongerGroupIndex = _strongerGroupIndex;
    }

    /// <summary>
    /// Returns 0 to mean no character: for a missing summary, a summary without a character, or any
    /// team other than blue or red. The row views hide a team's panel on 0.
    /// </summary>
    public int GetCharCodeByTeam(TeamType _type)
    {
        if (_type == TeamType.TEAM_BLUE)
        {
            if (_blueSummaryData == null)       return 0;
            if (_blueSummaryData.GetChar() == null)      return 0;

            return _blueSummaryData.GetChar()._code;
        }
        else if (_type == TeamType.TEAM_RED)
        {
            if (_redSummaryData == null)        return 0;
            if (_redSummaryData.GetChar() == null)       return 0;

            return _redSummaryData.GetChar()._code;
        }

        return 0;
    }

    public CharDesignBasic GetCharDesignBasicByTeam(TeamType _type)
    { 
        if (_type == TeamType.TEAM_BLUE)
        {
            if (_blueSummaryData != null)
            {
                return _blueSummaryData.GetCharDesignBasic();
            }
        }
        else if (_type == TeamType.TEAM_RED)
        {
            if (_redSummaryData != null)
            {
                return _redSummaryData.GetCharDesignBasic();
            }
        }

        return null;
    }
}

public class BattleLogItem : MonoBehaviour
{
    /// <summary>
    /// Indexed by the int value of BattleLogTabType, so every tab value must fall in 0 to 3 and
    /// match its child view.
    /// </summary>
    public GameObject[] _objectLogTypeItem = new GameObject[4];

    private GameObject _eventTrigger = null;

    private void SetEventTrigger(GameObject _objectEventTrigger)
    { 
        _eventTrigger = _objectEventTrigger;
    }

    private void SetBattleLogBasic(BattleLogBasic _basic)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i != (int)_basic._logTabType)
            {
                _objectLogTypeItem[i].SetActive(false);
            }
            else
            { 
                _objectLogTypeItem[(int)_basic._logTabType].SetActive(true);
            }
        }

        _objectLogTypeItem[(int)_basic._logTabType].SendMessage("SetBattleLogBasic", _basic);
    }

    /// <summary>
    /// Passes the index from the total view to the target given by SetEventTrigger, which must
    /// already be set.
    /// </summary>
    private void OnClickSendHowToStrongerGroupCode(int _gType)
    {
        _eventTrigger.SendMessage("OnClickHowToStronger", _gType);
    }
}
