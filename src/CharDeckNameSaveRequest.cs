/*
 * Sends the titles of renamed custom decks. For each key, the deck is looked up, and missing decks
 * or those whose new name makes IsStringBlackSpace true are skipped. Every other deck has its name
 * committed locally and is added with its slot number and title. The commit happens in the
 * constructor, before any reply, so local names change whatever the server answers. The parser
 * only passes the result to RequestComplete.
 */
using System.Collections.Generic;

/// <summary>
/// 저장된 덱 제목(이름)저장.
/// </summary>
public class CharDeckNameSaveRequest : WebRequestBasic
{
	public CharDeckNameSaveRequest(List<int> _keyList,  RequestCompleteDelegate _onDelegate)
		: base("saveUserDeckNameList", _onDelegate)
	{
		JSONObject jsonObj, deckArray;

		deckArray = new JSONObject();

		int i;
		int max;

		int deckCount = 0;

		for (i = 0, max = _keyList.Count; i < max; i++)
		{
			CustomDeckBasic customDeckBasic = CharDeckManager.GetCustomDeckBasicByKey(_keyList[i]);
			if (customDeckBasic == null)
				continue;

			if (ChatInfoData.IsStringBlackSpace(customDeckBasic.GetNewName()))
				continue;

			// Committed before GetSlotName is read for the title field.
			customDeckBasic.CommitName();

			// 덱 제목(이름) 저장 정보.
			jsonObj = new JSONObject();
			jsonObj.AddField("no", customDeckBasic.GetSlotNumber().ToString());
			jsonObj.AddField("title", customDeckBasic.GetSlotName());
			deckArray.AddField((deckCount++).ToString(), jsonObj);
		}

		// list_count sits on the root beside list, not inside the array.
		_requestJson.AddField("list_count", deckCount.ToString());

		_requestJson.AddField("list", deckArray);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		return RequestComplete(int.Parse(GetJsonToString(_json, "result")));
	}
}
