/*
 * Holds the context for the member management window: the object to notify on close, the guild
 * home data, and the current user's own member entry. That entry is looked up by user index at
 * construction. GetMyPosition and GetSelectTabIndex derive the window's layout and starting tab
 * from these.
 */
using UnityEngine;

public class GuildMemberManagerWindowData
{
    public  GameObject      _object;

    private GuildHomeBasic  _homeBasic;
    private GuildMemberBasic _myBasic;
    private int             _selectTabIndex = 0;

    public GuildMemberManagerWindowData( GameObject _obj, GuildHomeBasic _homeBasic )
    {
        _object             = _obj;
        this._homeBasic     = _homeBasic;

        // The result is null when the current user is not among the members; GetMyPosition handles
        // that case.
        _myBasic            = _homeBasic.GetMemberByIndex( UserDataManager.UserData.GetUserIndex() );
    }
    public uint GetMyGuildIndex()
    {
        return _homeBasic.GetGuildIndex();
    }
    public GuildMemberPosition GetMyPosition()
    {
        if( _myBasic == null )
        {
            GameUtil.Log( "GuildMemberManagerWindowData GetMyPosition ERROR!" );
            // Waiting is returned on a missing entry, which the window treats as a reason to
            // close.
            return GuildMemberPosition.GMP_WAITING;
        }
        return _myBasic.GetMemberType();
    }
    public int GetSelectTabIndex()
    {
        // 대기자 명단이 있으면 초기 셋팅시대기자 명단 선택
         if( _homeBasic.GetWaitMemberBasicList().Count > 0 || _myBasic.GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER )
        {
            // A sub-master also starts on tab 1, the only tab button shown to that position.
            return 1;
        }
        return 0;
    }
}
