/// <summary>
/// Loads the whole character inventory. On RR_OK it clears CharInvenManager and reinitializes
/// CharDeckManager. It then inserts one CharInvenBasic for each child that carries inven_index,
/// with inven_state optional and defaulting to 0, and every other listed field required. After the
/// inventory is filled, it loads deck preferences and commits the custom, duel, new star duel and
/// guild deck data staged by the Init and Set calls in CharDeckListRequest. It finishes with
/// inventory preferences. Any other result skips all of this and goes to RequestComplete.
/// </summary>
public class CharInvenRequest : WebRequestBasic
{
	public CharInvenRequest(RequestCompleteDelegate _onDelegate)
		: base("selectCharInven", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch ((RequestResult)nResult)
		{
			case RequestResult.RR_OK:
				{
					CharInvenManager.Clear();
					CharDeckManager.Initialize();

					// 데이터 세팅.
					for (int i = 0; i < _json.Count; i++)
					{
						JSONObject jsonData = _json[i];

						if (jsonData.GetField("inven_index") == null)
							continue;

						// 이전에 리턴데이터 처리 방식에서 강제로 넣던 것을 방식을 변경.
						byte invenState = 0;
						if (jsonData.HasField("inven_state"))
						{
							if (byte.Parse(GetJsonToString(jsonData, "inven_state")) != 0)
							{
								invenState = byte.Parse(GetJsonToString(jsonData, "inven_state"));
							}
						}

						CharInvenManager.InsertInven(new CharInvenBasic(uint.Parse(GetJsonToString(jsonData, "inven_index")),
						int.Parse(GetJsonToString(jsonData, "code")), short.Parse(GetJsonToString(jsonData, "level")), int.Parse(GetJsonToString(jsonData, "skill_level")),
						int.Parse(GetJsonToString(jsonData, "slot_1")), int.Parse(GetJsonToString(jsonData, "slot_2")), int.Parse(GetJsonToString(jsonData, "costume_code")), invenState, int.Parse(GetJsonToString(jsonData, "expert")), 
						int.Parse(GetJsonToString(jsonData, "territory_index")), int.Parse(GetJsonToString(jsonData, "soul_item_slot1")), int.Parse(GetJsonToString(jsonData, "soul_item_slot2")), int.Parse(GetJsonToString(jsonData, "soul_item_slot3"))), false);
					}

					CharDeckManager.LoadPlayerPrefs();

					// 데이타 내림.
					CharDeckManager.CommitCustomDeckByServerData();

					// 데이타 내림.
					CharDeckManager.CommitDuelDeckByServerData();

					// 데이터 내림.
					CharDeckManager.CommitNewStarDuelDeckByServerData();

					// 데이터 내림.
					CharDeckManager.CommitGuildDeckByServerData();

					CharInvenManager.LoadPlayerPrefs();
				}
				break;
		}

		return RequestComplete(nResult);
	}
}
