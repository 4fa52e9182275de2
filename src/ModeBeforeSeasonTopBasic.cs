/// <summary>
/// Plain data holders for ranking display. One pairs a mode type and a season with a name; the
/// other gathers a ranked player's display values. All values are public fields copied from
/// constructor arguments, with no other logic.
/// </summary>
public class ModeBeforeSeasonTopBasic
{
    public int _modeType = 0;    //Data.TopRankingModeType
    public int _season = 0;     
    public string _name = "";

    public ModeBeforeSeasonTopBasic(int _modeType, int _season, string _name)
    {
        this._modeType = _modeType;
        this._season = _season;
        this._name = _name;
    }
}

public class ModeTopRankingBasic
{
    /// <summary>
    /// MAX is only a default; the constructor always replaces it with the passed mode type.
    /// </summary>
    public TopRankingModeType _modeType = TopRankingModeType.MAX;

    public TopRankingUIType _uiType = TopRankingUIType.ARENA_TOP;
    public TopRankingStateType _stateType = TopRankingStateType.NONE;
    public uint _index = 0;
    public int _prevSeason = 0;
    public int _winningStreak = 0;
    public int _rank = 0;
    public int _prevRank = 0; // 3.2.0 Update

    public string _name = "";
    public string _subText = "";

    public int _level = 0;
    public int _recordScore = 0;
    public int _code = 0;

    public int _costumeCode = 0;
    public int _lineCode = 0;

    /// <summary>
    /// _prevRank is optional and defaults to 0. The parameter order is _code, _lineCode,
    /// _costumeCode, so callers passing the two codes must keep _lineCode before _costumeCode.
    /// </summary>
    public ModeTopRankingBasic(TopRankingUIType _uiType, TopRankingModeType _modeType , TopRankingStateType _stateType, uint _index, int _prevSeason, int _winningStreak, int _rank, string _name, string _subText, int _level, int _recordScore ,int _code , int _lineCode ,int _costumeCode , int _prevRank = 0)
    {
        this._uiType = _uiType;
        this._modeType = _modeType;

        this._stateType = _stateType;
        this._index = _index;
        this._prevSeason = _prevSeason;
        this._winningStreak = _winningStreak;
        this._rank = _rank;
        this._name = _name;
        this._subText = _subText;
        this._level = _level;
        this._recordScore = _recordScore;
        this._code = _code;

        this._lineCode = _lineCode;
        this._costumeCode = _costumeCode;
        
        this._prevRank = _prevRank;
    }
}
