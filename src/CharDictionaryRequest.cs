/// <summary>
/// 캐릭터 도감 요청
/// </summary>
public class CharDictionaryRequest : WebRequestBasic
{

	public CharDictionaryRequest(RequestCompleteDelegate _onDelegate) : base("selectDictionary", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch ((RequestResult)nResult)
		{
			case RequestResult.RR_OK:
				{
					// Every child with a code becomes a collection entry with its
					// collection_state; all other children are skipped.
					for (int i = 0, max = _json.Count; i < max; i++)
					{
						JSONObject jsonData = _json[i];

						if (jsonData.GetField("code") == null)
							continue;

						CharInvenManager.InsertCollectionChar(int.Parse(GetJsonToString(jsonData, "code")), int.Parse(GetJsonToString(jsonData, "collection_state")));
					}

					// Sub-story preferences are loaded only after a successful fill of the
					// collection.
					SubStoryData.LoadPlayerPrefs();
				}
				break;
		}

		return RequestComplete(nResult);
	}
}
