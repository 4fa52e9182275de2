/// <summary>
/// 캐릭터 덱 리스트.
/// </summary>
public class CharDeckListRequest : WebRequestBasic
{
	public CharDeckListRequest(RequestCompleteDelegate _onDelegate)
		: base("selectSavedUserDeckList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch ((RequestResult)nResult)
		{
			case RequestResult.RR_OK:
				{
					// Each deck kind is reset by its Init call just before its Set call, so server
					// data replaces the previous state instead of merging.
					CharDeckManager.InitCustomDeckByServerData();

					//커스텀덱 리스트.
					for (int i = 0; i < _json.Count; i++)
					{
						JSONObject jsonData = _json[i];

						// Only children carrying deck_list are custom decks; their no and title
						// are read from the same child.
						if (jsonData.GetField("deck_list") == null)
							continue;

						CharDeckManager.SetCustomDeckServerRequest(int.Parse(GetJsonToString(jsonData, "no")),
							GetJsonToString(jsonData, "title"), GetJsonToString(jsonData, "deck_list"));
					}

					// Duel, new star duel and guild decks come from single top-level string fields
					// rather than from children.
					CharDeckManager.InitDuelDeckByServerData();

					// 듀얼 덱 세팅.
					CharDeckManager.SetDuelDeckServerRequest(GetJsonToString(_json, "duel_deck_list"));

					CharDeckManager.InitNewStarDuelDeckByServerData();

					// 뉴 스타 듀얼 덱 세팅.
					CharDeckManager.SetNewStarDuelDeckServerRequest(GetJsonToString(_json, "new_star_duel_deck_list"));

					CharDeckManager.InitGuildDeckByServerData();

					// 길드 덱 세팅.
					CharDeckManager.SetGuildDeckServerRequest(GetJsonToString(_json, "guild_deck_list"));
				}
				break;
		}

		return RequestComplete(nResult);
	}
}
