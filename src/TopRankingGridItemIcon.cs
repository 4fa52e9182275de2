/*
 * Shows either a character icon or a guild mark for a ranking row. Each icon kind is loaded from
 * its prefab the first time it is needed and then kept in _objectIcon. CreateIcon hides the other
 * kind, so the pooled row shows at most one kind while it is reused across modes.
 */
using UnityEngine;

public class TopRankingGridItemIcon : MonoBehaviour {
    public Vector3 _iconScale;

    private ModeTopRankingBasic _basic;

    /// <summary>
    /// One cached instance per icon kind, indexed by TopRankingGridIconType; a slot stays null
    /// until that kind is first used.
    /// </summary>
    private GameObject[] _objectIcon = new GameObject[( int )TopRankingGridIconType.MAX];

    /// <summary>
    /// Prefab names in the same order as TopRankingGridIconType, so index 0 is the character icon
    /// and index 1 the guild icon.
    /// </summary>
    private string[] _iconName = {
                                     "CharSimpleIcon", "GuildIcon"
                                 };

    #region - Set IconInfo -

    /// <summary>
    /// Called via SendMessage. Guild war uses the guild icon, with the mark looked up by _code and
    /// the mark line by guild level, falling back to "none" when the level has no info. Duel, new
    /// star duel and arena use the character icon.
    /// </summary>
    private void SetIconInfo( ModeTopRankingBasic _rankingBasic ) {
        _basic = _rankingBasic;
        var type = _basic._modeType;

        switch( type ) {
            case TopRankingModeType.TRMT_RANK_GUILD_WAR:
                var guildIcon = CreateIcon( TopRankingGridIconType.TRGIT_GUILD );

                if( guildIcon == null ) {
                    GameUtil.Log( "SetIconInfo CreateIcon is null" +
                                  _basic._modeType.ToString() );
                    return;
                }

                var markData = GuildInfoData.GetGuildMarkBasicByIndex( _basic._code );
                var infoData = GuildInfoData.GetGuildInfoBasicByLevel( _basic._level );

                // If no mark is found, the icon is not activated here, so it keeps the visibility
                // it had from earlier use.
                if( markData != null ) {
                    guildIcon.SetActive( true );
                    guildIcon.SendMessage( "OnColliderEnabled",
                        false );
                    guildIcon.SendMessage( "SetGuildMarkBasic",
                        markData );

                    if( infoData != null ) {
                        guildIcon.SendMessage( "SetMarkLine",
                            infoData._markLineName );
                    }
                    else {
                        guildIcon.SendMessage( "SetMarkLine",
                            "none" );
                    }
                }

                break;
            case TopRankingModeType.TRMT_RANK_DUEL:
            case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
            case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
                var charIcon = CreateIcon( TopRankingGridIconType.TRGIT_CHAR );

                if( charIcon == null ) {
                    GameUtil.Log( "SetIconInfo CreateIcon is null" +
                                  _basic._modeType.ToString() );
                    return;
                }

                var charBasic = CharInfoData.GetCharBasicByCode( _basic._code );

                // An unknown character code hides the icon rather than leaving the previous
                // character on screen.
                if( charBasic == null ) {
                    charIcon.SetActive( false );
                    return;
                }

                charIcon.SetActive( true );
                // The icon image comes from the design for the entry's costume code, and the frame
                // comes from its line code.
                charIcon.SendMessage( "SetCharPath",
                    charBasic.GetCharDesignBasic( _basic._costumeCode )._uiIconImageName );
                charIcon.SendMessage( "SetStar",
                    charBasic );
                charIcon.SendMessage( "SetCharType",
                    charBasic._type );
                charIcon.SendMessage( "SetFrame",
                    _basic._lineCode );
                charIcon.SendMessage( "DisableLevel" );
                charIcon.SendMessage( "OnColliderEnabled",
                    false );
                break;
        }
    }

    /// <summary>
    /// Returns the cached icon for the kind, instantiating it under this object with _iconScale on
    /// the first call. The caller decides whether to activate it.
    /// </summary>
    private GameObject CreateIcon( TopRankingGridIconType _type ) {
        DisableOtherIcon( ( int )_type );

        if( _objectIcon[( int )_type] == null ) {
            _objectIcon[( int )_type] = Instantiate( Resources.Load( "Prefabs/Icon/" +
                                                                     _iconName[( int )_type],
                                                         typeof( GameObject ) ) as
                                                         GameObject,
                Vector3.zero,
                Quaternion.identity );
            var trans = _objectIcon[( int )_type].transform;
            trans.parent        = this.transform;
            trans.localPosition = Vector3.zero;
            trans.localScale    = _iconScale;
            _objectIcon[( int )_type] = _objectIcon[( int )_type];
        }

        return _objectIcon[( int )_type];
    }

    /// <summary>
    /// Deactivates every created icon except the one at _index; slots not yet created are skipped.
    /// </summary>
    private void DisableOtherIcon( int _index ) {
        for( int i = 0, count = ( int )TopRankingGridIconType.MAX; i < count; i++ ) {
            if( i == _index ) {
                continue;
            }

            if( _objectIcon[i] == null ) {
                continue;
            }

            _objectIcon[i].SetActive( false );
        }
    }

    #endregion

    private enum TopRankingGridIconType {
        TRGIT_CHAR,
        TRGIT_GUILD,
        MAX
    }
}
