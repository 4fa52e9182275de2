/// <summary>
/// Value type holding one cleared stage's level, number and star count, all set together by its
/// constructor.
/// </summary>
public struct StageClearData
{
    public StageClearData(int _stageLevel, int _stageNumber, int _stageClearStar)
    {
        this._stageLevel = _stageLevel;
        this._stageNumber = _stageNumber;
        this._stageClearStar = _stageClearStar;
    }

    public int _stageLevel;
    public int _stageNumber;
    public int _stageClearStar;
};
