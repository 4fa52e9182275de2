/*
 * Sends a new placement of hired characters for one territory object. The constructor builds
 * deck_list from every entry that is non-null and has a character, giving its inventory index,
 * grid position and sequence, and adds a list_count. On RR_OK the territory inventory is found by
 * object index and handed the same list through ChangeDeck, and a confirmation box is shown. The
 * barrier-end error and a missing territory both return without calling RequestComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeTerritoryDeckInfoRequest : WebRequestBasic
{
    //2014_07_24 추가
    private enum ChangeTerritoryErrorType
    {
        CTET_BARRIER_END = 1,
    }

    private int _objectIndex;
    /// <summary>
    /// Holds the caller's list reference, so changes made to that list before the reply arrives are
    /// what ChangeDeck receives.
    /// </summary>
    private List<BattleCharData> _battleCharDataList;

	/// <summary>
	/// 고용 배치 캐릭터 재배치에 필요한 캐릭터 데이터 정보.
	/// </summary>
	public ChangeTerritoryDeckInfoRequest(int _objectIndex, List<BattleCharData> _changeBattleCharDataList, RequestCompleteDelegate _onDelegate)
        : base("changeTerritoryDeckInfo", _onDelegate)
    {
        this._objectIndex = _objectIndex;
        _battleCharDataList = _changeBattleCharDataList;
        JSONObject jsonObj, deckArray;
        _requestJson.AddField("object_index", _objectIndex.ToString());

        int deckCount = 0;
        deckArray = new JSONObject();

        // _battleCharDataList and _changeBattleCharDataList are the same reference, so the bound
        // and the indexing agree.
        for (int i = 0; i < _battleCharDataList.Count; i++)
        {
			BattleCharData battleCharData = _changeBattleCharDataList[i];
			if (battleCharData == null)
				continue;

			if (battleCharData.GetChar() == null)
				continue;

            jsonObj = new JSONObject();
			jsonObj.AddField("index", battleCharData.GetBattleInvenIndex().ToString());
			jsonObj.AddField("position", battleCharData.GetGridIndex().ToString());
			jsonObj.AddField("sequence", battleCharData.GetSequence().ToString());
			// Keys are consecutive over the kept entries only. For example, with three entries and
			// a null in the middle, the keys are "0" and "1" and list_count is 2.
			deckArray.AddField((deckCount++).ToString(), jsonObj);
        }

        deckArray.AddField("list_count", deckCount.ToString());

        _requestJson.AddField("deck_list", deckArray);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch ((RequestResult)nResult)
        {
            case RequestResult.RR_OK:
                {
                    TerritoryInvenBasic territoryInven = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(_objectIndex, true);

                    // No matching territory ends the parse silently, with no message and no
                    // RequestComplete.
                    if (territoryInven == null)
                        return nResult;

                    territoryInven.ChangeDeck(_battleCharDataList);

                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(12313), null, MsgBoxType.MSG_SHADOW_OK, 0.0f,
                            MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                break;
            case (RequestResult)ChangeTerritoryErrorType.CTET_BARRIER_END: 
                {
					if (FindObjectManager.instance)
					{
						// The barrier-end message appears only when the relocation window exists
						// and is active, and that window is passed to the message box.
						GameObject effGameObj = FindObjectManager.instance.GetObject("TerritoryDefenceRelocationWindow");
						if (effGameObj != null && effGameObj.activeSelf)
						{
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(10120), effGameObj, MsgBoxType.MSG_SHADOW_OK, 0.0f,
								MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						}
					}
				}
                return nResult;
        }
        return RequestComplete(nResult);
    }
}
