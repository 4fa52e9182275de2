/*
 * Fetches per-type character pick counts for this week or the previous one and stores them in
 * PopularCharManager under the duel tab. The week index given to the constructor is kept and
 * reused while parsing, so the instance that sent the request must be the one that parses its
 * reply. Each of the four reply lists maps to one CharType, and a missing list is skipped.
 */
using UnityEngine;

public class NewStarDuelPopularCharRequest : WebRequestBasic
{
    /// <summary>
    /// Cast to PopularCharWeekType for every stored rank; the value 1 also triggers a second,
    /// previous-rank store.
    /// </summary>
    private int _requestWeekType = 0;

    public NewStarDuelPopularCharRequest(int _weekIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("selectNewStarDuelCharRank", _onDelegate)
    {
        _requestWeekType = _weekIndex;
        // The same integer is sent as select_type and kept for parsing.
        _requestJson.AddField("select_type", _weekIndex.ToString());  // 금주 : 0, 전주 : 1
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                    SetList(CharType.CT_ATTACK, _json.GetField("attack_char_list"));
                    SetList(CharType.CT_DEFENSE, _json.GetField("defense_char_list"));
                    SetList(CharType.CT_MAGIC, _json.GetField("magic_char_list"));
                    SetList(CharType.CT_RECOVERY, _json.GetField("recovery_char_list"));
                }
                break;
            default:
                return RequestComplete(result);
        }

        // Both branches reach RequestComplete; only a zero result parses the lists.
        return RequestComplete(result);
    }

    /// <summary>
    /// Entries without "char_code" are skipped. Each kept entry stores its code and "select_count"
    /// for the given type and week. When the week is 1, the same pair is also stored through
    /// SetPopularCharPrevRank.
    /// </summary>
    private void SetList(CharType _charType, JSONObject _json)
    {
        if (_json == null) return;
        GameUtil.Log("NewStarDuelPopularCharRequest - SetList // CharType " + _charType);
        for (int i = 0; i < _json.Count; ++i)
        {
            JSONObject _field = _json[i];
            if (_field.HasField("char_code"))
            {
                int charCode = System.Convert.ToInt32(GetJsonToString(_field, "char_code"));
                int pickCount = System.Convert.ToInt32(GetJsonToString(_field, "select_count"));
                PopularCharManager.SetPopularCharRank(PopularCharTabType.PCTT_NEWSTAR_DUEL, _charType, (PopularCharWeekType)_requestWeekType, charCode, pickCount);

                if (_requestWeekType == 1)  // 전주 인기
                    PopularCharManager.SetPopularCharPrevRank(PopularCharTabType.PCTT_NEWSTAR_DUEL, _charType, charCode, pickCount);
            }
        }
    }
}
