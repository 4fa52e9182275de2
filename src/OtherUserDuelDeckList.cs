/*
 * Requests another player's duel deck and rebuilds the duel tab of that player's info card from
 * it. The user index is kept from construction to find the card. On success the tab's existing
 * battle data is cleared, and one SimpleBattleData is added per deck member that carries a code.
 * The whole list is then passed to BattlePlayManager to adjust sequences. Without a card nothing
 * changes, and every code ends in RequestComplete.
 */
using System;

//다른 플레이어의 정보전용 덱 리스트 통신
public class OtherUserDuelDeckList : WebRequestBasic
{
	private uint _uIndex;
	public OtherUserDuelDeckList(uint _userIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("otherUserDuelDeckList", _onDelegate)
	{
		_uIndex = _userIndex;
		this._requestJson.AddField("user_index", _userIndex.ToString());
	}
	
	// 응답 파일 파싱.
	public override int OnRequestParse(JSONObject _json)
	{
		int resultCode = Convert.ToInt32 ( this.GetJsonToString(_json, "result") );
		RequestResult result = (RequestResult)resultCode;
		switch(result)
		{
		case RequestResult.CHAR_LIST_RESULT_SUCCESS:
			GamePlayerInfoCardBasic _playerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(Convert.ToUInt32(_uIndex));
			if(_playerInfoCardBasic != null)
			{
				// Clearing first keeps repeated requests from stacking copies of the same deck.
				_playerInfoCardBasic.ClearSimpleBattleData(GamePlayerInfoUITab.GPIUT_DUEL);
						
				for(int i = 0 ; i < _json.Count  ; i++)
				{
					JSONObject deckInfo = _json[i];				
					// Only members with a code are treated as deck characters; others are skipped.
					if(deckInfo.GetField("code") == null)
						continue;

					_playerInfoCardBasic.AddSimpleBattleData(GamePlayerInfoUITab.GPIUT_DUEL, new SimpleBattleData(int.Parse(GetJsonToString(deckInfo, "code"))
					                                                                                      , short.Parse(GetJsonToString(deckInfo, "level")) 
					                                                                                      , int.Parse(GetJsonToString(deckInfo, "skill_level")) 
					                                                                                      , int.Parse(GetJsonToString(deckInfo, "slot_1")) 
					                                                                                      , int.Parse(GetJsonToString(deckInfo, "slot_2"))
						                                                                                  , int.Parse(GetJsonToString(deckInfo, "position"))
						                                                                                  , byte.Parse(GetJsonToString(deckInfo, "sequence"))
						                                                                                  , int.Parse(GetJsonToString(deckInfo, "costume_code"))
						                                                                                  , int.Parse(GetJsonToString(deckInfo, "soul_item_slot1"))
						                                                                                  , int.Parse(GetJsonToString(deckInfo, "soul_item_slot2"))
						                                                                                  , int.Parse(GetJsonToString(deckInfo, "soul_item_slot3")), false));
				}

				// Runs after every member is added, since it takes the whole duel list at once.
				BattlePlayManager.SetDeckAutoSequenceExceptionToSimple(_playerInfoCardBasic.GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_DUEL));
			}
			break;
		}
		
		return RequestComplete(resultCode);
	}
}
