/*
 * Writes each guild row of the guild war ranking reply into two places: ModeTopRankingManager's
 * guild war list, under the season GuildWarManager reports, and GuildWarManager's own top ranking
 * list. On success both lists are cleared first and rows without guild_index are skipped. The mode
 * list is then sorted and given that one season, and GuildWarManager builds its current rank
 * index. Any other result leaves both lists untouched.
 */
using System;

/// <summary>
/// Loads the current season's guild war ranking into the top ranking window's list and the guild
/// war ranking cache.
/// </summary>
public class GuildwarRankingListRequest : WebRequestBasic {
    public GuildwarRankingListRequest( RequestCompleteDelegate _onDelegate ) :
        base("guildWarRankingList", _onDelegate) {
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );

        switch(result) {
            case 0:
                // The season comes from GuildWarManager, not from the reply, so rows are filed
                // under whatever season the client holds at parse time.
                int _season = GuildWarManager.GetSeason();
                ModeTopRankingManager.ClearTargetSeasonInfo( (int)TopRankingModeType.TRMT_RANK_GUILD_WAR, _season );
                GuildWarManager.ClearGuildBattleTopRankingList();
                for(int i = 0; i < _json.Count; i++) {
                    JSONObject _jsonValue = _json[i];
                    // Only rows with guild_index are guilds; a non-numeric field in such a row
                    // makes Convert throw.
                    if(_jsonValue.GetField( "guild_index" ) == null) {
                        continue;
                    }

                    uint _guildIndex = Convert.ToUInt32( GetJsonToString( _jsonValue, "guild_index" ) );
                    int _rank = Convert.ToInt32( GetJsonToString( _jsonValue, "guild_rank" ) );
                    string _name = GetJsonToString( _jsonValue, "guild_name" );
                    // Parsed as a short, so a level outside -32768..32767 throws
                    // OverflowException.
                    short _level = Convert.ToInt16( GetJsonToString( _jsonValue, "guild_level" ) );
                    int _point = Convert.ToInt32( GetJsonToString( _jsonValue, "guild_point" ) );
                    int _mark = Convert.ToInt32( GetJsonToString( _jsonValue, "guild_mark" ) );
                    // win_count is stored only in the mode ranking entry; the GuildWarManager
                    // entry has no field for it.
                    ModeTopRankingManager.AddModeTopRanking( (int)TopRankingModeType.TRMT_RANK_GUILD_WAR, _season,
                        new ModeTopRankingBasic( TopRankingUIType.TRUT_SEASON_RANKING, TopRankingModeType.TRMT_RANK_GUILD_WAR, TopRankingStateType.TRST_CURRENT,
                            _guildIndex, _season, Convert.ToInt32( GetJsonToString( _jsonValue, "win_count" ) ), _rank, _name, string.Empty, _level, _point, _mark, 0, 0, 0 ) );
                    GuildWarManager.AddGuildBattleTopRanking( new GuildwarRankingBasic( _guildIndex, _rank, _name, _level, _mark, _point ) );
                }
                // Sorting runs once, after every row has been added.
                ModeTopRankingManager.SortRankingList( (int)TopRankingModeType.TRMT_RANK_GUILD_WAR, _season );
                // The top ranking window's season list: the current season's, as the duel's ranking gives its own.
                ModeTopRankingManager.AddModeSeasonList( (int)TopRankingModeType.TRMT_RANK_GUILD_WAR, new System.Collections.Generic.List<int> { _season } );
                // Runs after both lists are refilled, so the index is built from this reply's
                // rows.
                GuildWarManager.CreateCurrentGuildBattleRankIndex();
                break;
            default:
                break;
        }
        // Failures skip every cache change but still reach RequestComplete.
        return RequestComplete( result );
    }
}
