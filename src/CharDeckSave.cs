/// <summary>
/// 캐릭터 덱 저장.
/// </summary>
public class CharDeckSave : WebRequestBasic
{
	public CharDeckSave(CustomDeckBasic _customDeckBasic, RequestCompleteDelegate _onDelegate) 
        : base("saveUserDeckList", _onDelegate)
	{
		// Saves one custom deck slot: its number, its title and its deck list as the string from
		// GetDeckListByString.
		_requestJson.AddField("no", _customDeckBasic.GetSlotNumber().ToString());
        _requestJson.AddField("title", _customDeckBasic.GetSlotName());
        _requestJson.AddField("deck_list", _customDeckBasic.GetDeckListByString());
	}

    public override int OnRequestParse(JSONObject _json)
    {
        // No local state is changed here; the result only goes to RequestComplete.
        return RequestComplete(int.Parse(GetJsonToString(_json, "result")));
    }
}
