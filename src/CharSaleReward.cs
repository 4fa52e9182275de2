/*
 * Sends a sellChar request listing character inventory indexes to sell. On success it credits the
 * gold the server returns, reports the count of non-zero indexes to the sale mission, removes the
 * listed characters from the local inventory with a MINUS update and plays the sell sound.
 */
using System.Collections.Generic;

public class CharSaleReward : WebRequestBasic
{
    private List<uint> _indexList = null;

    public CharSaleReward(List<uint> _list, RequestCompleteDelegate _onDelegate)
    : base("sellChar", _onDelegate)
    {
        int _itemInfoCount = 0;
        _indexList = _list;
        for (int i = 0; i < _indexList.Count; ++i)
        {
            // Zero indexes are not sent or counted for the mission, but the local removal below
            // uses the full list, zeros included.
            if(_indexList[i] == 0)
            {
                continue;
            }
            JSONObject _itemInfo = new JSONObject();
            _itemInfo.AddField("inven_index", _indexList[i].ToString());

            // Entries are keyed by a running count, so [4, 0, 9] sends keys "0" and "1" with
            // list_count "2".
            _requestJson.AddField((_itemInfoCount++).ToString(), _itemInfo);
        }

        _requestJson.AddField("list_count", _itemInfoCount.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (_result)
        {
            case (int)CastleResultType.SUCCESS:
                // 판매 보상 획득
                UserDataManager.UserData.AddGoldByClient(System.Convert.ToInt32(GetJsonToString(_json, "sell_gold")));
                MissionManager.CompleteMission((int)MissionEventType.MET_CHARACTER_SALE, 0, _indexList.FindAll(x => x != 0).Count);
                CharInvenManager.RemoveInvenByClient(_indexList, IssueUpdateStateType.MINUS);

                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._charSell);
                break;
        }

        // Every result goes through RequestComplete, including failures that skip the success
        // branch.
        return RequestComplete(_result);
    }
}
