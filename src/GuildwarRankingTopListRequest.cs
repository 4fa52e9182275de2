/*
 * Loads the current guild war top list for the PVP play type. On the OK code it first clears the
 * stored first-place data. It then builds one ModeTopRankingBasic per child entry with
 * guild_index, computing ranks locally from win_count, and hands the whole list to
 * ModeTopRankingManager at once. Every result code ends in RequestComplete.
 */
using System;
using System.Collections.Generic;

public class GuildWarRankingTopListRequest : WebRequestBasic {

    public GuildWarRankingTopListRequest( RequestCompleteDelegate _onDelegate) :
        base("guildWarRankingTopList", _onDelegate) {
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );

        switch(result) {
            case (int)GuildwarRankingTopListType.GRTLT_OK:

                // Clearing happens before parsing, so an OK reply with no entries still leaves the
                // stored top list empty.
                ModeTopRankingManager.Clear1sdTargetModeInfo(
                    (int)UnitPlayType.UNIT_PVP
                );

                List<ModeTopRankingBasic> _list = new List<ModeTopRankingBasic>();

                // _realRank counts the entries seen, and _rank changes to it only when win_count
                // drops below the previous entry's. Tied guilds therefore share a rank and the
                // next lower count skips ahead. For example, counts 9, 9, 7, 7, 5 give ranks 1, 1,
                // 3, 3, 5.
                int _rank                       = 0;
                int _realRank                   = 0;
                // Starting at int.MaxValue makes the first entry's count compare as lower, so it
                // gets rank 1.
                int _preCnt                     = int.MaxValue;
                for(int i = 0; i < _json.Count; i++) {
                    JSONObject _jsonValue = _json[i];
                    if(_jsonValue.GetField( "guild_index" ) == null) {
                        continue;
                    }
                    _realRank++;

                    int _chkVal     = Convert.ToInt32( GetJsonToString( _jsonValue, "win_count" ) );
                    // This assumes the server sends counts in descending order. A higher count
                    // after a lower one keeps the earlier rank, so counts 5 then 8 both get rank
                    // 1.
                    if(_preCnt > _chkVal) {
                        _rank       = _realRank;
                    }

                    _preCnt         = _chkVal;

                    _list.Add(
                        new ModeTopRankingBasic(
                            TopRankingUIType.TRUT_1st_RANKING,
                            TopRankingModeType.TRMT_RANK_GUILD_WAR,
                            TopRankingStateType.TRST_CURRENT,
                            Convert.ToUInt32( GetJsonToString( _jsonValue, "guild_index" ) ),
                            0,
                            _chkVal,
                            _rank,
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
                // The list is passed only after every entry has its rank.
                ModeTopRankingManager.AddModeTop1stRanking(
                    (int)UnitPlayType.UNIT_PVP,
                    _list
                );
                break;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
