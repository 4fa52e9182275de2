/*
 * Requests another user's character inventory by user index. On success, and only when
 * GamePlayerInfoManager already holds a player info card for that index, each response member with
 * an inven_index is parsed into a CharInvenBasic. Each one gets its code, level, skill level, two
 * slots and costume code. Every result code ends in RequestComplete.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class OtherPlayerCharInvenRequest : WebRequestBasic
{
	/// <summary>
	/// Saved at construction because the card is found by the requested index, not by a field in
	/// the response.
	/// </summary>
	private uint _uIndex;
	public OtherPlayerCharInvenRequest(uint _userIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectOtherUserCharList", _onDelegate)
	{
		_uIndex = _userIndex;
		this._requestJson.AddField("user_index", _userIndex.ToString());
	}
	
	// 응답 파일 파싱.
	public override int OnRequestParse(JSONObject _json)
	{
		int _resultCode = System.Convert.ToInt32 ( this.GetJsonToString(_json, "result") );
		RequestResult _result = (RequestResult)_resultCode;
		switch(_result)
		{
		case RequestResult.CHAR_LIST_RESULT_SUCCESS:
			//통신 성공
			GamePlayerInfoCardBasic _playerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(Convert.ToUInt32(_uIndex));
			if(_playerInfoCardBasic != null)
			{
				List<CharInvenBasic> _invenCharList = new List<CharInvenBasic>();

				for(int i = 0 ; i < _json.Count  ; i++)
				{
					JSONObject invenInfo = _json[i];	
					
					// Members without an inven_index are skipped.
					if(invenInfo.GetField("inven_index") == null)
						continue;
					// short.Parse and int.Parse throw on missing or non-numeric values; the last
					// six arguments are fixed at 0.
					_invenCharList.Add(new CharInvenBasic(uint.Parse(GetJsonToString(invenInfo, "inven_index")), int.Parse(GetJsonToString(invenInfo, "code")), 
					                                      short.Parse(GetJsonToString(invenInfo, "level")), int.Parse(GetJsonToString(invenInfo, "skill_level")), 
					                                      int.Parse(GetJsonToString(invenInfo, "slot_1")), int.Parse(GetJsonToString(invenInfo, "slot_2")), 
					                                      int.Parse(GetJsonToString(invenInfo, "costume_code")), 0, 0, 0, 0, 0, 0));
				}
			}
			break;
		}
		
		return RequestComplete(_resultCode);
	}
}
