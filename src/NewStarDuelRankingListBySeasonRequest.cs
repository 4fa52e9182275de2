/*
 * Asks the server for the New Star Duel ranking of one season and stores each returned player
 * under that season in ModeTopRankingManager. The constructor keeps the season, so OnRequestParse
 * files every entry under the same season key it asked for. That season's list is then sorted
 * once, after all entries are added. Non-success codes skip storage and go straight to
 * RequestComplete.
 */
using System;

public class NewStarDuelRankingListBySeasonRequest : WebRequestBasic
{
	private int _season;

	public NewStarDuelRankingListBySeasonRequest (int _season, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("newStarDuelRankingListBySeason", _onDelegate)
	{
		this._season = _season;

		// The season is sent as a decimal string, so season 7 is sent as "7".
		this._requestJson.AddField("season", this._season.ToString());
	}

	// 응답 파일 파싱.
	public override int OnRequestParse (JSONObject _json)
	{
		int resultCode = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));
		
		switch (resultCode) {
		case (int)NewStarDuelRankingListBySeasonRequestResult.Result_SUCCESS:
			// 해당 시즌 랭킹리스트 정보 저장
			for (int i = 0 ; i < _json.Count ; i++) {
				JSONObject UserInfo = _json[i];
				// Only members with an owner_index count as player rows; any other member of the
				// response is skipped here.
				if (UserInfo.GetField("owner_index") == null) {
					continue;
				}
				
				uint ownerIndex = System.Convert.ToUInt32(this.GetJsonToString(UserInfo, "owner_index"));
				
				int winCount = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "win_count"));

				// The rank is used as the server sends it, unlike the top-list request, which
				// works out ranks from win counts.
				int userRank = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "user_rank"));

				string userName = this.GetJsonToString(UserInfo, "user_id");

				short userLevel = System.Convert.ToInt16(this.GetJsonToString(UserInfo, "user_level"));
				
				int userRating = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "user_rating"));

				int userLeaderCharCode = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "user_leader_code"));

				int userLeaderCharFrameCode = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "leader_frame_code"));

				int userLeaderCharCostumeCode = System.Convert.ToInt32(this.GetJsonToString(UserInfo, "leader_costume_code"));

				ModeTopRankingManager.AddModeTopRanking((int)TopRankingMode.NewStarDuel, _season,
				                                        new ModeTopRankingBasic(TopRankingUIType.TRUT_SEASON_RANKING, TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL, TopRankingStateType.TRST_RECORD, ownerIndex, _season, 
				                                                                winCount, userRank, userName, String.Empty, 
				                                                                userLevel, userRating, userLeaderCharCode, userLeaderCharFrameCode, userLeaderCharCostumeCode, 0));
			}

			// Sorting runs a single time, after every row of the season has been added.
			ModeTopRankingManager.SortRankingList((int)TopRankingMode.NewStarDuel, _season);
			break;
		}
		
		return RequestComplete(resultCode);
	}
}
