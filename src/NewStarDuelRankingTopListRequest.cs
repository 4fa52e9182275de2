/*
 * Fetches the current top New Star Duel ranking and rebuilds it from the response, then hands it
 * to ModeTopRankingManager as a whole. On success the manager's first-place data for the mode is
 * cleared first. Rows are then collected into a local list, which is stored in one call at the
 * end. Ranks are not read from the response but worked out from the order of the rows and their
 * win counts.
 */
using System;
using System.Collections.Generic;

public class NewStarDuelRankingTopListRequest : WebRequestBasic
{
	public NewStarDuelRankingTopListRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("newStarDuelRankingTopList", _onDelegate)
	{
	}

	// 응답 파일 파싱.
	public override int OnRequestParse (JSONObject _json)
	{
		int resultCode = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));
		
		switch (resultCode) {
		case (int)NewStarDuelRankingTopListRequestResult.Result_SUCCESS:
			// 1등 랭킹리스트 정보 저장.
			ModeTopRankingManager.Clear1sdTargetModeInfo((int)TopRankingMode.NewStarDuel);

			List<ModeTopRankingBasic> _rank1stUserList = new List<ModeTopRankingBasic>();

			int _currentRank = 0;
			int _rankUserCount = 0;
			// Starting at Int32.MaxValue gives the first counted row rank 1 for any win count
			// below that value.
			int _prevWinCount = Int32.MaxValue;
			for (int i = 0 ; i < _json.Count ; i++) {
				JSONObject UserInfo = _json[i];
				if (UserInfo.GetField("owner_index") == null) {
					continue ;
				}
				
				// Only rows that carry an owner_index are counted, so skipped members do not shift
				// ranks.
				_rankUserCount++;

				uint ownerIndex = System.Convert.ToUInt32(this.GetJsonToString(UserInfo, "owner_index"));
				
				int winCount = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "win_count"));

				//Check same win count rank
				if(_prevWinCount > winCount)
				{
					_currentRank = _rankUserCount;
				}
				_prevWinCount = winCount;

				string userName = this.GetJsonToString(UserInfo, "user_id");

				short userLevel = System.Convert.ToInt16(this.GetJsonToString(UserInfo, "user_level"));

				int userRating = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "user_rating"));

				int userLeaderCharCode = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "user_leader_code"));

				int userLeaderCharFrameCode = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "leader_frame_code"));

				int userLeaderCharCostumeCode = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "leader_costume_code"));

				// The season is passed as 0 and the state as TRST_CURRENT, in contrast to the
				// season request, which passes its season and TRST_RECORD.
				_rank1stUserList.Add(new ModeTopRankingBasic(TopRankingUIType.TRUT_1st_RANKING, TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL, TopRankingStateType.TRST_CURRENT, ownerIndex, 0, 
				                                             winCount, _currentRank, userName, String.Empty, 
				                                             userLevel, userRating, userLeaderCharCode, userLeaderCharFrameCode, userLeaderCharCostumeCode, 0));
			}

			ModeTopRankingManager.AddModeTop1stRanking((int)TopRankingMode.NewStarDuel, _rank1stUserList);
			break;
		}
		
		return RequestComplete(resultCode);
	}
}
