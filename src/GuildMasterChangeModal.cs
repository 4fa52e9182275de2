/*
 * Asks the player to confirm handing guild mastership to a chosen member, and on confirmation
 * sends a position-change request to the web server. OnGuildMasterPositionChange stores the member
 * and opens a yes/no box that names them. OnMsgOk reads that stored member, so it depends on
 * OnGuildMasterPositionChange having run first. When the request completes, the guild window is
 * asked to reload its info, but only if it is still showing.
 */
using UnityEngine;

public class GuildMasterChangeModal : MonoBehaviour {
    public  GameObject  _objectGuildWindow;
    public  GameObject  _objectGrid;

    private GuildMemberBasic _selectMemberBasic;

    /// <summary>
    /// The grid's visibility follows this modal's enabled state.
    /// </summary>
    private void OnEnable() 
    {
        _objectGrid.SetActive( true );
    }
    private void OnDisable()
    {
        _objectGrid.SetActive( false );
    }
    //--------------------------------------------------------------------------------------------
    private void OnGuildMasterPositionChange( GuildMemberBasic _memberBasic )
    {
        // The member is stored before the check below, so it is replaced even when no box is
        // shown.
        _selectMemberBasic = _memberBasic;
        if( FindObjectManager.instance != null && _selectMemberBasic.GetPlayerInfoData() != null )
        {
            string _ment = LocalTextData.GetLocalText( 3002 );
            // Every "@" in local text 3002 becomes the member's player name.
            _ment = _ment.Replace( "@", _selectMemberBasic.GetPlayerInfoData().GetPlayerName() );

            FindObjectManager.instance.SetMessageBox( new MessageBoxData( _ment, this.gameObject, MsgBoxType.MSG_YESNO,
                                                                          0, 2179, 1693 ) );
        }
    }
    private void OnMsgOk()
    {
        WebServerModule.instance.Request( new GuildPositionChange( new ChangePositionData( _selectMemberBasic, GuildMemberPosition.GMP_MASTER ),
                                                                   new WebRequestBasic.RequestCompleteDelegate( OnRequestCompleteMasterChange ) ) );
    }
    private void OnMsgX()
    {

    }
    private void OnRequestCompleteMasterChange()
    {
        // A guild window that was closed while the request was pending is left alone.
        if( _objectGuildWindow != null && _objectGuildWindow.activeInHierarchy == true )
        {
            _objectGuildWindow.SendMessage( "GetGuildInfo" );
        }
    }
    private void ShowPlayerInfo( GuildMemberBasic _basic )
    {
        this.gameObject.SendMessage( "ShowPlayerInfoCard", _basic.GetIndex() );
    }
}
