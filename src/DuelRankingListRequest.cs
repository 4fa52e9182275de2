/*
 * Asks the server for one page of the duel ranking, starting at a given rank, and on a zero result
 * loads the reply into DuelModeManager and ModeTopRankingManager. The parse runs in a fixed order:
 * season sync, the player's own rank and rating, the season list, the previous season's top
 * player, then the current ranking rows. The last two are filed under curr_season as it stands
 * after the season list step, which can raise it. Any non-zero result skips all of this, and both
 * paths hand the server's result to RequestComplete.
 */
using UnityEngine;
using System.Collections.Generic;

public class DuelRankingListRequest : WebRequestBasic
{
    /// <summary>
    /// _startRank is the first rank of the page; the server gets it as a string, as it gets the
    /// page size.
    /// </summary>
    public DuelRankingListRequest(int _startRank, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("duelRankingList", _onDelegate)
    {
        _requestJson.AddField("start_rank", _startRank.ToString());
        // Each request asks for up to 250 rows from start_rank.
        _requestJson.AddField("list_count", 250.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                    int curr_season = System.Convert.ToInt32(GetJsonToString(_json, "curr_season"));
                    int before_season = System.Convert.ToInt32(GetJsonToString(_json, "before_season"));
                    // The client's known duel season is compared before anything is stored, so a
                    // new season reported by the server is set first.
                    int clientCurrentSeason = ModeTopRankingManager.GetCurrentSeason(TopRankingModeType.TRMT_RANK_DUEL);

                    if (curr_season != clientCurrentSeason)
                        DuelModeManager.SetSeason(curr_season);

                    // ############################ rank #################################
                    int ownerRank = System.Convert.ToInt32(GetJsonToString(_json, "owner_rank"));
                    int ownerRating = System.Convert.ToInt32(GetJsonToString(_json, "owner_rating"));
                    // Zero is taken as "no value", so a zero rank or rating leaves the stored one
                    // unchanged.
                    if (ownerRank != 0)
                        DuelModeManager.SetDuelRank(ownerRank);
                    if (ownerRating != 0)
                        DuelModeManager.SetDuelRating(ownerRating);

                    // season list : 지난 시즌들
                    List<int> checker = new List<int>();
                    // The season held by DuelModeManager is always the list's first entry, whether
                    // or not season_list comes.
                    checker.Add(DuelModeManager.GetSeason());    // 최근 시즌 추가됨

                    JSONObject _jsonSeasonlist = _json.GetField("season_list");
                    if (_jsonSeasonlist != null)
                    {
                        char[] splitChar = { ',' };
                        // season_list is read again as one comma-separated string; the JSONObject
                        // is only used to test that the field exists.
                        string[] seasonDataArray = GetJsonToString(_json, "season_list").Split(splitChar);

                        foreach (string value in seasonDataArray)
                        {
                            int refineSeasonValue = System.Convert.ToInt32(value);
                            // A season already in the list is raised by one, and curr_season with
                            // it, once per clash and without checking again. For example, checker
                            // [5] and "5,3" give [5, 6, 3] and curr_season one higher.
                            if (checker.Contains(refineSeasonValue))
                            {
                                ++curr_season;
                                ++refineSeasonValue;
                            }
                            checker.Add(refineSeasonValue);
                        }
                    }
                    // The built list replaces nothing here; what AddModeSeasonList does with it is
                    // up to ModeTopRankingManager.
                    ModeTopRankingManager.AddModeSeasonList((int)TopRankingModeType.TRMT_RANK_DUEL, checker);

                    // ############################# before top #################################
                    JSONObject _jsonBeforeTop = _json.GetField("before_top_rank");
                    // The previous top entry needs owner_index; without it no before-info is
                    // stored. Its rank is fixed at 1, it keeps before_season as its server season,
                    // and it is keyed by the possibly raised curr_season.
                    if (_jsonBeforeTop != null && _jsonBeforeTop.GetField("owner_index") != null)
                    {
                        // 이전 시즌 최종 랭킹 전달
                        ModeTopRankingManager.InsertModeTopRankingBeforInfo((int)TopRankingModeType.TRMT_RANK_DUEL, curr_season, new ModeTopRankingBasic(
                            TopRankingUIType.TRUT_SEASON_RANKING       // 상위 탭 (탭 없는건 TRUT_SEASON_RANKING)
                            , TopRankingModeType.TRMT_RANK_DUEL      // 하위 탭 (결투)
                            , TopRankingStateType.TRST_BEFORE                 // 현재 : -1, 전 : 0
                            , System.Convert.ToUInt32(GetJsonToString(_jsonBeforeTop, "owner_index"))     // 오너 인덱스
                            , before_season                                                  // 서버 시즌 정보
                            , System.Convert.ToInt32(GetJsonToString(_jsonBeforeTop, "win_count"))        // 승리 횟수
                            , 1         // 1위가 무조건 되겠지..
                            , GetJsonToString(_jsonBeforeTop, "user_id")                     // 유저 id
                            , string.Empty                                                    // 길드
                            , System.Convert.ToInt32(GetJsonToString(_jsonBeforeTop, "user_level"))       // 유저 레벨
                            , System.Convert.ToInt32(GetJsonToString(_jsonBeforeTop, "user_rating"))      // 레이팅
                            , System.Convert.ToInt32(GetJsonToString(_jsonBeforeTop, "user_leader_code")) // 리더 코드
                            , System.Convert.ToInt32(GetJsonToString(_jsonBeforeTop, "leader_frame_code")) // 외부 프레임
                            , System.Convert.ToInt32(GetJsonToString(_jsonBeforeTop, "leader_costume_code"))  // 의상 코드
                            , 0)  // 이전 시즌 점수는 조회 안함. 0으로 셋팅(_modeScoreVariation)
                        );
                    }

                    // ########################################################
                    JSONObject _jsonRank = _json.GetField("rank");
                    // Rows without owner_index are skipped one by one rather than ending the loop.
                    // Each kept row gets season 0 and win count 0, and its level is read as a
                    // 16-bit number.
                    if (_jsonRank != null)
                    {
                        // 실제 탑랭킹 세팅
                        for (int i = 0; i < _jsonRank.Count; ++i)
                        {
                            JSONObject _jsonRankData = _jsonRank[i];
                            if (_jsonRankData.GetField("owner_index") == null)
                                continue;

                            // season list : 지난 시즌들
                            ModeTopRankingManager.AddModeTopRanking((int)TopRankingModeType.TRMT_RANK_DUEL, curr_season, new ModeTopRankingBasic(
                                TopRankingUIType.TRUT_SEASON_RANKING       // 상위 탭 (탭 없는건 TRUT_SEASON_RANKING)
                                , TopRankingModeType.TRMT_RANK_DUEL      // 하위 탭 (결투)
                                , TopRankingStateType.TRST_CURRENT                // 현재 : -1, 전 : 0
                                , System.Convert.ToUInt32(GetJsonToString(_jsonRankData, "owner_index"))     // 오너 인덱스
                                , 0                                               // 서버 시즌 정보
                                , 0                                               // 승리 횟수
                                , System.Convert.ToInt32(GetJsonToString(_jsonRankData, "user_rank"))        // 전체 랭킹
                                , GetJsonToString(_jsonRankData, "user_id")                     // 유저 id
                                , string.Empty                                                    // 길드
                                , System.Convert.ToInt16(GetJsonToString(_jsonRankData, "user_level"))       // 유저 레벨
                                , System.Convert.ToInt32(GetJsonToString(_jsonRankData, "user_rating"))      // 레이팅
                                , System.Convert.ToInt32(GetJsonToString(_jsonRankData, "user_leader_code")) // 리더 코드
                                , System.Convert.ToInt32(GetJsonToString(_jsonRankData, "leader_frame_code")) // 외부 프레임
                                , System.Convert.ToInt32(GetJsonToString(_jsonRankData, "leader_costume_code"))  // 의상 코드
                                , 0 // _modeScoreVariation
                            ));
                        }
                    }
                }
                break;
            // A failed result stores nothing and goes to RequestComplete, as the success path does
            // after its work.
            default:
                return RequestComplete(result);
        }
        return RequestComplete(result);
    }
}
