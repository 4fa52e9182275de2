/*
 * Looks up basic data for a batch of other players in one request and fills in each player's name,
 * level and leader look on their info card. The constructor packs the owner indexes into a
 * numbered list object. The response is read member by member and matched back to cards by
 * owner_index. A not-found result shows a message box and returns without RequestComplete.
 */
using System;
using System.Collections.Generic;

//다른 플레이어의 기본정보 가져오기 통신
public class OtherUserSimpleDataRequest : WebRequestBasic
{
	public OtherUserSimpleDataRequest(List<uint> _requestOwnerIndexList, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectOtherUserSimpleListData", _onDelegate)
	{	
		JSONObject _userList = new JSONObject();
		// Keys are the list positions as strings, followed by list_count: indexes 101 and 205 give
		// {"0":"101","1":"205","list_count":"2"}, and an empty list sends only list_count "0".
		for(int i = 0, n = _requestOwnerIndexList.Count; i < n; i++)
			_userList.AddField(i.ToString(), _requestOwnerIndexList[i].ToString());
		
		_userList.AddField("list_count", _requestOwnerIndexList.Count.ToString());

		this._requestJson.AddField("user_list", _userList); //조회하는 타인의 유저 인덱스
	}
	
	// 응답 파일 파싱.
	public override int OnRequestParse(JSONObject _json)
	{
		int resultCode = Convert.ToInt32( GetJsonToString(_json, "result") );
		//기본 정보 유저 데이터 받아오기
		switch (resultCode) 
		{
		case (int)OtherUserDataResult.RESULT_SUCCESS:
			for(int i = 0, n = _json.Count; i < n; i++)
			{
				JSONObject itemInfo = _json[i];
				if(itemInfo.GetField("owner_index") == null)
					continue;

				// Players with no card in GamePlayerInfoManager are skipped without error.
				GamePlayerInfoCardBasic _playerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(Convert.ToUInt32(GetJsonToString(itemInfo, "owner_index")));
				if(_playerInfoCardBasic != null)
				{
					string userName = Convert.ToString(GetJsonToString(itemInfo, "user_id"));
					short userLevel = Convert.ToInt16(GetJsonToString(itemInfo, "level"));

					int leaderCharCode = Convert.ToInt32(GetJsonToString(itemInfo, "leader_char_code"));
					int leaderFrameCode = Convert.ToInt32(GetJsonToString(itemInfo, "leader_frame_code"));
					int leaderCharCostumeCode = Convert.ToInt32(GetJsonToString(itemInfo, "leader_char_costume_code"));

					_playerInfoCardBasic.SetSimpleData(userName, userLevel);
	
					// The leader is built from code, frame and costume only, unlike the full
					// leader data set by the single-user request.
					_playerInfoCardBasic.SetPlayerLeaderChar(GameUtil.CreateSimpleByLeaderInfo(leaderCharCode, leaderFrameCode, leaderCharCostumeCode));
				}
			}
			break;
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
