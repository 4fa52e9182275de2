/// <summary>
/// Requests important notices past a given index in the player's set language and adds each
/// returned notice to NoticeManager. After parsing, whatever the result code, the first response
/// after login also loads the notice state kept in player prefs.
/// </summary>
public class NoticeListRequest : WebRequestBasic
{
	public NoticeListRequest(uint _lastIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("requestSelectImportantNotice", _onDelegate)
	{
		this._requestJson.AddField("last_index", _lastIndex.ToString());
		// The language is sent as the integer value of the language enum, converted to a string.
		this._requestJson.AddField("language_type", ((int)GameSettingManager.GameSettingData.GetLanguegeType()).ToString());
	}

	// 응답 파일 파싱.
	public override int OnRequestParse (JSONObject _json)
	{
		int resultCode = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));
		
		switch (resultCode) {
		case (int)NoticeListRequestResult.Result_SUCCESS:
			// 노티스 기본 데이터 정보 저장.
			for (int i = 0 ; i < _json.Count ; i++) {
				JSONObject NoticeInfo = _json[i];
				if (NoticeInfo.GetField("index") == null) {
					continue ;
				}
				//공지 정보들을 받아옴
				NoticeManager.AddNoticeBasic(new NoticeBasic(uint.Parse(this.GetJsonToString(NoticeInfo,"index")), this.GetJsonToString(NoticeInfo, "header"), 
				                                             this.GetJsonToString(NoticeInfo, "comment"), this.GetJsonToString(NoticeInfo, "url"), 
				                                             int.Parse(this.GetJsonToString(NoticeInfo, "end_date")), this.GetJsonToString(NoticeInfo,"magic_value")));
			}
			break;
		}

		//처음 로그인하면서 날리는 요청
		if (NoticeManager._isLoginUpdate) {
			// The flag is cleared before loading, so later notice requests in the session skip
			// this step.
			NoticeManager._isLoginUpdate = false;
			NoticeManager.LoadNoticePlayerPrefs();
		}
		
		return RequestComplete(resultCode);
	}
}
