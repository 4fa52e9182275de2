/*
 * Holds the mode play limit settings, which the Data getter loads from XML into a static field
 * that later reads reuse. ReGameInit clears the field so the next Data read loads the XML again.
 * Data is null if the load does not yield a ModePlayLimitBasic.
 */
using UnityEngine;
using System.Xml.Serialization;

public class ModePlayLimitBasic
{
    public int _growthModePlayCount;
    public int _growthModePlayCountInit;
    public int _growthModePlayCountInitBuyType;
    public int _growthModePlayCountInitBuyCode;
    public int _growthModePlayCountInitBuyCount;
}

public static class ModePlayLimitData
{
    private static ModePlayLimitBasic _modePlayLimitBasic;

    public static void ReGameInit()
    {
        _modePlayLimitBasic = null;
    }

    /// <summary>
    /// 최초에 한번 로딩 후 메모리에 상주
    /// </summary>
    public static ModePlayLimitBasic Data
    {
        get
        {
            if (_modePlayLimitBasic == null)
            {
                _modePlayLimitBasic = XmlManager.LoadXML("ModePlayLimitData", typeof(ModePlayLimitBasic)) as ModePlayLimitBasic;
            }
            return _modePlayLimitBasic;
        }
    }
}
