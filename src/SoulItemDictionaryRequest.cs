public class SoulItemDictionaryRequest : WebRequestBasic
{
	public SoulItemDictionaryRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectSoulItemDictionary", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		RequestResult requestResult = (RequestResult)num;
		if ((int)requestResult != 0)
		{
			return RequestComplete(num);
		}
		// Collection codes are added without clearing first, so entries already held stay.
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jSONObject = _json[i];
			if (jSONObject.GetField("code") != null)
			{
				SoulItemInvenManager.InsertCollectionList(int.Parse(GetJsonToString(jSONObject, "code")));
			}
		}
		return RequestComplete(num);
	}
}
