/*
 * Loads the guild war ranking list for one season and files it under the PVP play type and that
 * season in ModeTopRankingManager. On the OK code each child entry with guild_index becomes a
 * season-ranking, record-state ModeTopRankingBasic. Its rank is taken directly from the server's
 * guild_rank. The list is sorted once after all entries are added, and every result code ends in
 * RequestComplete.
 */
using System;

public class GuildWarRankingListBySeasonRequest : WebRequestBasic {
    /// <summary>
    /// Used for the request body, as the storage key and as the season field of each entry.
    /// </summary>
    private int _season = 0;
    public GuildWarRankingListBySeasonRequest( int _season, RequestCompleteDelegate _onDelegate ) :
        base("guildWarRankingListBySeason", _onDelegate) {
        this._season    = _season;
        _requestJson.AddField( "season", this._season.ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );

        switch(result) {
            case (int)GuildwarRankingListBySeasonType.GRLSBNT_OK:
                for(int i = 0; i < _json.Count; i++) {
                    JSONObject _jsonValue = _json[i];
                    // Entries without guild_index, such as the result field, are skipped.
                    if(_jsonValue.GetField( "guild_index" ) == null) {
                        continue;
                    }

                    // Entries are only added here; this method does not clear an earlier list for
                    // the same season first.
                    ModeTopRankingManager.AddModeTopRanking(
                        (int)UnitPlayType.UNIT_PVP,
                        _season,
                        new ModeTopRankingBasic(
                            TopRankingUIType.TRUT_SEASON_RANKING,
                            TopRankingModeType.TRMT_RANK_GUILD_WAR,
                            TopRankingStateType.TRST_RECORD,
                            Convert.ToUInt32( GetJsonToString( _jsonValue, "guild_index" ) ),
                            _season,
                            Convert.ToInt32( GetJsonToString( _jsonValue, "win_count" ) ),
                            Convert.ToInt32( GetJsonToString( _jsonValue, "guild_rank" ) ),
                            GetJsonToString( _jsonValue, "guild_name" ),
                            string.Empty,
                            Convert.ToInt16( GetJsonToString( _jsonValue, "guild_level" ) ),
                            Convert.ToInt32( GetJsonToString( _jsonValue, "guild_point" ) ),
                            Convert.ToInt32( GetJsonToString( _jsonValue, "guild_mark" ) ),
                            0,
                            0,
                            0
                        )
                    );
                }
                // Sorting once after the loop keeps the insert order irrelevant to the final
                // order.
                ModeTopRankingManager.SortRankingList( (int)UnitPlayType.UNIT_PVP, _season );
                break;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
