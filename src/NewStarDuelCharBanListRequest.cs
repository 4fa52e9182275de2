/*
 * Asks the server for the duel ban list. On a zero result, each child object of the reply that has
 * a "ban_list" field passes that string to NewStarDuelManager.SetBanCharData. A nonzero result is
 * returned as-is without going through RequestComplete.
 */
using UnityEngine;

public class NewStarDuelCharBanListRequest : WebRequestBasic
{
    public NewStarDuelCharBanListRequest(WebRequestBasic.RequestCompleteDelegate _onRequestComlete)
        : base("selectNewStarDuelBanList", _onRequestComlete)
    {
        GameUtil.LogWarning("NewStarDuelCharBanListRequest Send");
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                GameUtil.LogWarning("NewStarDuelCharBanListRequest Recv");

                // Children without a "ban_list" field are skipped. If several children carry one,
                // SetBanCharData is called once for each, in reply order.
                for (int i = 0; i < _json.Count; ++i)
                {
                    JSONObject _jsonBanList = _json[i];
                    if (_jsonBanList.GetField("ban_list") == null)
                        continue;

                    GameUtil.LogWarning("Ban List : " + GetJsonToString(_jsonBanList, "ban_list"));

                    // 신성 결투 판금 리스트 세팅
                    NewStarDuelManager.SetBanCharData(GetJsonToString(_jsonBanList, "ban_list"));
                }
                break;

            default:
                return result;
        }

        return RequestComplete(result);
    }
}
