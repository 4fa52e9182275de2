/*
 * Loads another player's full profile and leader character into the player info card held for that
 * player. The request sends only the user index. On success the card is found by the user_index
 * the server returns, and if it exists the profile fields and the leader character are set in two
 * calls. If the server reports no such user, a message box is shown and the code is returned
 * without RequestComplete.
 */
using System;
//다른 플레이어의 기본정보 가져오기 통신
public class OtherUserDataRequest : WebRequestBasic
{
	public OtherUserDataRequest(uint _userIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectOtherUserData", _onDelegate)
	{	
		this._requestJson.AddField("user_index", _userIndex.ToString()); //조회하는 타인의 유저 인덱스
	}
	
	// 응답 파일 파싱.
	public override int OnRequestParse(JSONObject _json)
	{
		int resultCode = Convert.ToInt32(this.GetJsonToString(_json, "result"));
		//기본 정보 유저 데이터 받아오기
		switch (resultCode) 
		{
		case (int)OtherUserDataResult.RESULT_SUCCESS:
			// When no card exists for the returned index, nothing more of the response is read and
			// nothing is stored.
			GamePlayerInfoCardBasic _playerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(Convert.ToUInt32(this.GetJsonToString(_json, "user_index")));
			if(_playerInfoCardBasic != null)
			{
				// leader_char holds the leader's inventory index, kept apart from the character
				// code read next.
				uint leaderCharUserInvenIndex = Convert.ToUInt32(this.GetJsonToString(_json, "leader_char"));
				int leaderCharCode = Convert.ToInt32(this.GetJsonToString(_json, "leader_char_code"));
				int leaderFrameCode = Convert.ToInt32(this.GetJsonToString(_json, "leader_frame_code"));
				short leaderCharLevel = Convert.ToInt16(this.GetJsonToString(_json, "leader_char_level"));
				int leaderCharSkillLevel = Convert.ToInt32(this.GetJsonToString(_json, "leader_char_skill_level"));
				int leaderCharSlot1 = Convert.ToInt32(this.GetJsonToString(_json, "leader_char_slot1"));
				int leaderCharSlot2 = Convert.ToInt32(this.GetJsonToString(_json, "leader_char_slot2"));
				int leaderCharCostumeCode = Convert.ToInt32(this.GetJsonToString(_json, "leader_char_costume_code"));

				string userName = Convert.ToString(this.GetJsonToString(_json, "user_id"));
				short userLevel = Convert.ToInt16(this.GetJsonToString(_json, "level"));
				int duelRank = Convert.ToInt32(this.GetJsonToString(_json, "duel_rank"));
				int duelRating = Convert.ToInt32(this.GetJsonToString(_json, "duel_rating"));
				// Fields read with int.Parse throw on a null or non-numeric value. Convert.ToInt32
				// instead returns 0 for a null string and throws only on non-numeric text.
				int weekDuelRank = int.Parse(this.GetJsonToString(_json, "week_duel_rank"));
				int weekDuelRating = int.Parse(this.GetJsonToString(_json, "week_duel_rating"));
				int topDuelRank = int.Parse(this.GetJsonToString(_json, "end_top_duel_rank"));
				int topDuelRating = int.Parse(this.GetJsonToString(_json, "end_top_duel_rating"));

				// New Star Duel values come in three rank and rating pairs: overall, week and
				// end_top.
				int newStarDuelRank = Convert.ToInt32(this.GetJsonToString(_json, "new_star_duel_rank"));
				int newStarDuelRating = Convert.ToInt32(this.GetJsonToString(_json, "new_star_duel_rating"));
				int newStarDuelWeekRank = Convert.ToInt32(this.GetJsonToString(_json, "week_new_star_duel_rank"));
				int newStarDuelWeekRating = Convert.ToInt32(this.GetJsonToString(_json, "week_new_star_duel_rating"));
				int newStarDuelEndTopRank = Convert.ToInt32(this.GetJsonToString(_json, "end_top_new_star_duel_rank"));
				int newStarDuelEndTopRating = Convert.ToInt32(this.GetJsonToString(_json, "end_top_new_star_duel_rating"));		

				uint guildIndex = Convert.ToUInt32(this.GetJsonToString(_json, "guild_index"));
				int guildMarkIndex = Convert.ToInt32(this.GetJsonToString(_json, "guild_mark_index"));
				string guildName = Convert.ToString(this.GetJsonToString(_json, "guild_name"));
				
				long loginSeconds = Convert.ToInt32(this.GetJsonToString(_json, "login_seconds"));
				// The gift point is read from the thanks_point field.
				int giftPoint = Convert.ToInt32(this.GetJsonToString(_json, "thanks_point"));

				int leaderSoulSlot1 = int.Parse(this.GetJsonToString(_json, "leader_soul_item_slot1"));
				int leaderSoulSlot2 = int.Parse(this.GetJsonToString(_json, "leader_soul_item_slot2"));
				int leaderSoulSlot3 = int.Parse(this.GetJsonToString(_json, "leader_soul_item_slot3"));
				int _achievementScore = int.Parse(this.GetJsonToString(_json, "achievement_score")); 

				int currentRepreCostumeCode = int.Parse(this.GetJsonToString(_json, "info_costume"));

				string comment = this.GetJsonToString(_json,"comment");

				// Argument order must match SetNewPlayerCardInfo's parameters; most are plain
				// ints, so a swap would still compile and store wrong values.
				_playerInfoCardBasic.SetNewPlayerCardInfo(userName, userLevel, duelRank, duelRating, weekDuelRank, 
				                                          weekDuelRating, topDuelRank, topDuelRating, 
				                                          newStarDuelRank, newStarDuelRating, newStarDuelWeekRank, 
				                                          newStarDuelWeekRating, newStarDuelEndTopRank, newStarDuelEndTopRating, 
				                                          guildIndex, guildMarkIndex, guildName, loginSeconds, giftPoint,
				                                          _achievementScore, currentRepreCostumeCode, comment);
				// Position and sequence are passed as 0 and the flag as false; the inventory index
				// and frame code come last.
				_playerInfoCardBasic.SetPlayerLeaderChar(new SimpleBattleData(leaderCharCode, leaderCharLevel,
				                                                              leaderCharSkillLevel, leaderCharSlot1,
				                                                              leaderCharSlot2, 0, 0,
				                                                              leaderCharCostumeCode,
				                                                              leaderSoulSlot1, leaderSoulSlot2, leaderSoulSlot3,
				                                                              false, leaderCharUserInvenIndex, leaderFrameCode));
			}
			break;
		// Logs the result and shows a base message box with local text 2424 if FindObjectManager
		// has an instance, then returns without RequestComplete.
		case (int)OtherUserDataResult.RESULT_NOT_USER:
			GameUtil.Log("OtherUserDataResult.RESULT_NOT_USER");
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2424), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
			return resultCode;
		}
		return RequestComplete(resultCode);
	}
}
