/// <summary>
/// One service region. _countries holds the country codes served by it, for example "EN*US".
/// </summary>
public class LocaleRegionBasic
{
    public int _region = 0;
    public int _textCode = 0;
    public string _countries = string.Empty;

    /// <summary>
    /// 1 marks a region of the global service.
    /// </summary>
    public int _globalFlag = 0;

    /// <summary>
    /// 1 marks a region that can be chosen now.
    /// </summary>
    public int _usableFlag = 1;

    public bool IsGlobalRegion()
    {
        return _globalFlag == 1;
    }

    public bool IsUsableRegion()
    {
        return _usableFlag == 1;
    }
}
