/*
 * Sends the player's deck placement for the current arena room and marks the sent characters as
 * fixed once the server accepts it. The constructor records the room state and skips empty or
 * already fixed entries. It lists the rest with inventory index, grid position and sequence,
 * keeping the same entries in _requestBattleCharList. On success the UI is refreshed with the
 * recorded state and those entries are added to the fixed list. Failure or the opponent giving up
 * each triggers its own handler and returns without RequestComplete.
 */
using System.Collections.Generic;

public class OwnerArenaBattleDeckSet : WebRequestBasic
{
	/// <summary>
	/// The room state as it was when the request was built, used to refresh the UI after the
	/// response.
	/// </summary>
	private ArenaRoomState _updateArenaRoomState;
	/// <summary>
	/// Holds exactly the entries put into deck_list, in the same order.
	/// </summary>
	private List<BattleCharData> _requestBattleCharList = new List<BattleCharData>();

	public OwnerArenaBattleDeckSet(List<BattleCharData> _battleCharDataList, WebRequestBasic.RequestCompleteDelegate _onDelegate) 
        : base("arenaMatchDeckSetting", _onDelegate)
	{
		//통신 전의 ArenaRoomState를 백업해줍니다.
		_updateArenaRoomState = ArenaBattleManager.instance.GetState();

		this._requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
		this._requestJson.AddField("room_state", ((int)ArenaBattleManager.instance.GetState()).ToString());

		int listcount = 0;
		JSONObject jDataList = new JSONObject();
		
		//덱 정보 리스트를 돌면서 JSONObject에 Add한다.
		for(int i = 0; i < _battleCharDataList.Count; i++)
		{
			BattleCharData battleCharData = _battleCharDataList[i];
			if(battleCharData == null)
			{
				continue;
			}
            if (battleCharData.GetChar() == null)
            {
                continue;
            }

            // Entries the manager already holds as fixed are left out, so only the entries this
            // request will add to the fixed list are sent.
            if(ArenaBattleManager.instance.IsFixedBattleCharData(battleCharData) == true)
            {
                //이미 배틀덱 찜된상태고 변경된게 없으면 넘어간다
                continue;
            }
            else
            {
                JSONObject jDataInfo = new JSONObject();
                jDataInfo.AddField("index", battleCharData.GetBattleInvenIndex().ToString());
                jDataInfo.AddField("position", battleCharData.GetGridIndex().ToString());
                jDataInfo.AddField("sequence", battleCharData.GetSequence().ToString());
			
                // listcount rises only for sent entries, so keys have no gaps: five entries with
                // two fixed send keys "0" to "2" and list_count "3".
                jDataList.AddField(listcount++.ToString(), jDataInfo);
			
				_requestBattleCharList.Add(battleCharData);
			}
		}

		jDataList.AddField("list_count", listcount.ToString()); //리스트 개수
		_requestJson.AddField("deck_list", jDataList); //덱 정보 리스트
	}

    // 응답 파일 파싱.
    public override int OnRequestParse (JSONObject _json)
	{
		int resultCode = System.Convert.ToInt32 ( this.GetJsonToString(_json, "result") );

		switch(resultCode)
		{
		case (int)ArenaMatchDeckSettingRequestResult.RESULT_SUCCESS:
			//정보 갱신해줌
			if(ArenaBattleManager.instance)
			{
				//강제로 상태갱신해서 UI 갱신 해야 한다.
				ArenaBattleManager.instance.UpdateUI(_updateArenaRoomState, true);

				//성공했으니 덱 정보 넘겨줌.
				ArenaBattleManager.instance.AddFixedBattleCharDataList(_requestBattleCharList);
			}
            break;
        case (int)ArenaMatchDeckSettingRequestResult.RESULT_FAIL:
			//접속 종료 또는 없는 룸이거나 잘못된 턴.
			if(ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.ExceptionDisconnectServer();
			}
            return resultCode;
        // Both give-up codes share one handler and return without RequestComplete.
        case (int)ArenaMatchDeckSettingRequestResult.RESULT_GIVEUP:
		case (int)ArenaMatchDeckSettingRequestResult.RESULT_GIVEUP_FIND_NOT_GIVEUP:
			//배틀덱 셋팅중 상대가 도망침
			if(ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.OnEnemyGiveUp();
			}
            return resultCode;
        }

        return RequestComplete(resultCode);
    }
}
