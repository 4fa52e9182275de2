/// <summary>
/// One server entry of a region: the game server address and the asset bundle address.
/// </summary>
public class LocaleIPBasic
{
    public int _groupCode = 0;
    public string _requestURL = null;
    public string _bundleURL = null;
    public int _openFlag = 0;
}
