/*
 * Holds the XML-bound background battle settings; the mode switches default to on (1), and
 * BackgroundBattleInfoData reads the rest as wait and limit values.
 */
using UnityEngine;
using System.Xml.Serialization;

public class BackgroundBattleBasicList
{
    public int _modeOpenRune = 1;
    public int _modeOpenEvent = 1;
    public int _modeOpenGrowth = 1;
    public int _appQuitProcess;
    public int _defaultSec;
    public int _addPerSec;
    public int _errorRangeSec;
    public int _countLimit;
}
