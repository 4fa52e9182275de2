/*
 * Starts a castle stage: the constructor sends the stage index and a deck_list of the placed
 * characters, and on OK the response's rand_seed seeds PlayRandomManager and an optional
 * xigncode_seed goes to BrowndustPluginManager. Other results return without RequestComplete.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevilCastleStageStartRequest : WebRequestBasic
{
	public DevilCastleStageStartRequest(List<BattleCharData> _battleCharDataList, RequestCompleteDelegate _onDelegate)
		: base("castleStageStart", _onDelegate)
	{
		// GetDevilCastleModeBasic must return a mode before this request is built; it is
		// dereferenced directly.
		int stageIndex = BattlePlayManager.GetDevilCastleModeBasic()._index;
		_requestJson.AddField("stage_index", stageIndex.ToString());
        
        // BugCheckManager is reset, then given every list entry, including nulls, before the
        // filtering below.
        BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());

		#region 현재 배치되어 있는 캐릭터 정보
		int nCount = 0;
		JSONObject deckListRoot = new JSONObject();
		for(int i = 0; i < _battleCharDataList.Count; ++i)
		{
			BattleCharData battleCharData = _battleCharDataList[i];

            BugCheckManager.AddLastSendCharData(battleCharData);

			if (battleCharData == null)
				continue;
			
			if (battleCharData.GetChar() == null)		
				continue;
			
			JSONObject deckListChild = new JSONObject();
			deckListChild.AddField("index", battleCharData.GetBattleInvenIndex().ToString());
			deckListChild.AddField("position", battleCharData.GetGridIndex().ToString());
            deckListChild.AddField("sequence", battleCharData.GetSequence().ToString());

			// Keys run 0, 1, 2 over kept characters only, so skipped entries leave no gaps; e.g.
			// [A, null, B] gives keys "0" and "1" with list_count 2.
			deckListRoot.AddField((nCount++).ToString(), deckListChild);
		}
		
		deckListRoot.AddField("list_count", nCount.ToString());
		_requestJson.AddField("deck_list", deckListRoot);	
		#endregion
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));
		
		switch ((RequestResult)resultTemp)
		{
			case RequestResult.RR_OK:
			{
				PlayRandomManager.CreateRandom(System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")));

				if(_json.HasField("xigncode_seed") == true)
					BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			}
			break;
			
			default:
				return resultTemp;
		}

		return RequestComplete(resultTemp);
	}
}
