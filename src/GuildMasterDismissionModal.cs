/*
 * Shows a dialog announcing that guild mastership passes from an old master to a new one, with a
 * character icon and a name/level label for each. Awake builds both icons once from the same
 * prefab under _iconParent. SetDismissionModal fills them and composes the message. It must run
 * before any click handler, since every handler reads the stored GuildDismissionData. Confirming
 * forwards that data, with "ChangeMasterByDismission", to the object the data names, then closes
 * this dialog.
 */
using UnityEngine;

public class GuildMasterDismissionModal : MonoBehaviour {
    public  Transform   _iconParent;
    public  UILabel     _labelOldUserInfo;
    public  UILabel     _labelNewUserInfo;
    public  UILabel     _labelMent;
    public  Vector3     _oldIconPos;
    public  Vector3     _newIconPos;
    public  Vector3     _iconScale;

    GameObject  _objectOldMasterCharIcon;
    GameObject  _objectNewMasterCharIcon;

    GuildDismissionData _guildDismissionData;

    private void Awake()
    {
        _objectOldMasterCharIcon        = Instantiate( Resources.Load( "Prefabs/Icon/CharSimpleIcon" ) ) as GameObject;
        Transform _tr                   = _objectOldMasterCharIcon.transform;
        // Assigning transform.parent keeps the world position, so local position, scale and
        // rotation are set again afterwards from the inspector values.
        _tr.parent                      = _iconParent;
        _tr.localPosition               = new Vector3( _oldIconPos.x, _oldIconPos.y, _oldIconPos.z );
        _tr.localScale                  = new Vector3( _iconScale.x, _iconScale.y, _iconScale.z );
        _tr.localRotation               = Quaternion.identity;

        _objectNewMasterCharIcon        = Instantiate( Resources.Load( "Prefabs/Icon/CharSimpleIcon" ) ) as GameObject;
        _tr                             = _objectNewMasterCharIcon.transform;
        _tr.parent                      = _iconParent;
        _tr.localPosition               =  new Vector3( _newIconPos.x, _newIconPos.y, _newIconPos.z );
        _tr.localScale                  = new Vector3( _iconScale.x, _iconScale.y, _iconScale.z );
        _tr.localRotation               = Quaternion.identity;
    }

    private void SetDismissionModal( GuildDismissionData _dismissionData )
    {
        _guildDismissionData            = _dismissionData;

        string _ment                    = LocalTextData.GetLocalText( 3013 );

        // SetIcon returns the name used in the message, which is empty when that member has no
        // player info.
        string _oldMasterName           = SetIcon( _guildDismissionData._oldMaster, _objectOldMasterCharIcon, _labelOldUserInfo );
        string _newMasterName           = SetIcon( _guildDismissionData._newMaster, _objectNewMasterCharIcon, _labelNewUserInfo );

        // In local text 3013, "@" becomes the old master's name and "#" the new master's name.
        _ment                           = _ment.Replace( "@", _oldMasterName );
        _ment                           = _ment.Replace( "#", _newMasterName );
        _labelMent.text                 = _ment;
    }

    private string SetIcon( GuildMemberBasic _data, GameObject _objectCharIcon, UILabel _label )
    {
        // The icon is hidden first so it stays hidden on both early-return paths. On those paths
        // the label also keeps whatever text it had before.
        _objectCharIcon.SetActive( false );

        GamePlayerInfoCardBasic _infoBasic  = _data.GetPlayerInfoData();
        if( _infoBasic == null )
        {
            GameUtil.Log( "SetIcon PlayerInfoCardBasic null" );
            return string.Empty;
        }

        SimpleBattleData _leaderData        = _infoBasic.GetLeaderCharData();
        CharBasic _charBasic                = _infoBasic.GetLeaderCharData().GetCharBasic();
        // With no character data for the leader, the icon stays hidden and the label is not
        // updated, but the player name is still returned for the message.
        if( _charBasic == null )
        {
            GameUtil.Log( "SetIcon CharBasic null" );
            return _infoBasic.GetPlayerName();
        }

        _objectCharIcon.SetActive( true );
        // The icon image comes from the design entry that matches the leader's costume code.
        _objectCharIcon.SendMessage( "SetCharPath", _charBasic.GetCharDesignBasic( _infoBasic.GetLeaderCharData()._costumeCode )._uiIconImageName );
        _objectCharIcon.SendMessage( "SetStar",     _charBasic );
        _objectCharIcon.SendMessage( "SetCharType", _charBasic._type );
        _objectCharIcon.SendMessage( "SetFrame", _leaderData._magicValue1 );
        _objectCharIcon.SendMessage( "SetLevelByData", new IconLevelData( _leaderData._level, _charBasic._growthInfo._maxLevel ) );

        // The label reads: the name, a space, local text 1121, then the level with no separator
        // between them.
        _label.text         = string.Format( "{0} {1}{2}", _infoBasic.GetPlayerName(), LocalTextData.GetLocalText( 1121 ), _infoBasic.GetPlayerLevel() );

        return _infoBasic.GetPlayerName();
    }

    public void OnClickOk()
    {
        // The data is sent to the object it carries, and then this dialog closes itself through
        // its own "OnClose" handler.
        _guildDismissionData._object.SendMessage( "ChangeMasterByDismission", _guildDismissionData );
        this.gameObject.SendMessage( "OnClose" );
    }
    
    public void OnClickOldMasterInfo()
    {
        // The info card is opened by the member's index.
        this.gameObject.SendMessage( "ShowPlayerInfoCard", _guildDismissionData._oldMaster.GetIndex() );
    }
    public void OnClickNewMasterInfo()
    {
        this.gameObject.SendMessage( "ShowPlayerInfoCard", _guildDismissionData._newMaster.GetIndex() );
    }
}
