/*
 * Loads the battle history of one guild war castle object and stores it on that castle. On
 * GOBHT_OK each child entry with a battle_index becomes a SimpleGuildwarCastleHistory inserted
 * into the castle. UpdateCastleBasic then runs once. Every result code ends in RequestComplete.
 */
using System;

public class GuildwarObjectBattleHistoryRequest : WebRequestBasic {
    /// <summary>
    /// The castle supplies object_index and guild_index for the request and receives the parsed
    /// history; a null castle throws in the constructor.
    /// </summary>
    GuildWarCastleBasic _castleBasic;

    public GuildwarObjectBattleHistoryRequest( GuildWarCastleBasic _castleBasic, RequestCompleteDelegate _onDelegate) : 
        base("requestGuildwarObjectBattleHistory", _onDelegate) {
        this._castleBasic               = _castleBasic;
        _requestJson.AddField( "object_index", _castleBasic._objectIndex.ToString() );
        _requestJson.AddField( "guild_index", _castleBasic._guildIndex.ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarObjectBattleHistoryType.GOBHT_OK:
                uint _usingGuildIndex   = 0;
                // Each history entry is tagged with the guild on the other side of the castle. An
                // enemy castle uses the player's own guild index, and any other castle type uses
                // the stored enemy guild index.
                if(_castleBasic.GetGuildwarsCastleType() == GuildwarsCastleType.GCT_ENEMY) {
                    _usingGuildIndex    = GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex();
                }
                else {
                    _usingGuildIndex    = GuildWarManager.GetEnemyGuildIndex();
                }
                // Entries without battle_index are skipped. The rest need numeric owner_index,
                // win_team and point, or the Parse calls throw before RequestComplete.
                for(int i = 0; i < _json.Count; i++) {
                    JSONObject _jsonValue = _json[i];
                    if(_jsonValue.GetField( "battle_index" ) == null) {
                        continue;
                    }
                    _castleBasic.InsertHistory(
                        new SimpleGuildwarCastleHistory(
                            uint.Parse(GetJsonToString( _jsonValue, "battle_index" )),
                            _usingGuildIndex,
                            uint.Parse(GetJsonToString( _jsonValue, "owner_index" )),
                            int.Parse(GetJsonToString( _jsonValue, "win_team" )),
                            GetJsonToString( _jsonValue, "user_id" ),
                            int.Parse(GetJsonToString( _jsonValue, "point" ))
                        )
                    );
                }
                // Runs after all inserts, including when no entry qualified.
                _castleBasic.UpdateCastleBasic();
                break;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
