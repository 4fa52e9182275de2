/// <summary>
/// Holds friend-system settings read from the "FriendInfoData" XML. _friendFindRefreshSeconds and
/// _friendMaxDeleteOneDay keep their initializer values when the XML omits them.
/// </summary>
public class FriendInfoBasic
{
    public int _dummyCoolTime;
    public int _friendCoolTime;
    public int _friendGiftTime;
    public int _friendGiftMailCode;
    public int _friendLeaderUseMailCode;
    public int _friendFindRefreshSeconds = 3;
    public int _friendMaxFriend;
    public int _friendMaxRequestSent;
    public int _friendMaxRequestTaken;
    public int _friendRequestExpireTime;
    public int _friendMaxDeleteOneDay = 5;
    public int _friendDefaultCount;
}

public static class FriendInfoData
{
    private static FriendInfoBasic _friendInfoData;
    public static void ReGameInit()
    {
        _friendInfoData = null;
    }

    /// <summary>
    /// Loads the XML on first access and keeps it until ReGameInit clears it.
    /// </summary>
    public static FriendInfoBasic Data
    {
        get
        {
            if (_friendInfoData == null)
            {
                _friendInfoData = XmlManager.LoadXML("FriendInfoData", typeof(FriendInfoBasic)) as FriendInfoBasic;
            }
            return _friendInfoData;
        }
    }
}
