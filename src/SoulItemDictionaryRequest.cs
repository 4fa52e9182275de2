/// <summary>
/// On RR_OK, fills the soul item collection from every response child that carries a "code" field.
/// Nothing is cleared first; each code is simply passed to InsertCollectionList.
/// </summary>
public class SoulItemDictionaryRequest : WebRequestBasic
{
	public SoulItemDictionaryRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectSoulItemDictionary", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		RequestResult requestResult = (RequestResult)result;
		if (requestResult != RequestResult.RR_OK)
		{
			return RequestComplete(result);
		}
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jsonCollection = _json[i];
			if (jsonCollection.GetField("code") != null)
			{
				SoulItemInvenManager.InsertCollectionList(int.Parse(GetJsonToString(jsonCollection, "code")));
			}
		}
		return RequestComplete(result);
	}
}
