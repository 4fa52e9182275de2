/*
 * Requests the duel character selection ranking for one week type. On success SetList feeds four
 * lists (attack, defense, magic and recovery) into PopularCharManager. The week index given to the
 * constructor is both sent as select_type and kept to tag the stored ranks.
 */
using System;
using UnityEngine;

public class DuelPopularCharRequest : WebRequestBasic
{
    /// <summary>
    /// Kept as an int and cast to PopularCharWeekType when each rank is stored.
    /// </summary>
    private int _requestWeekType;

    public DuelPopularCharRequest(int _weekIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectDuelCharRank", _onDelegate)
    {
        this._requestWeekType = _weekIndex;
        base._requestJson.AddField("select_type", _weekIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (_returnCode == 0)
        {
            this.SetList(CharType.CT_ATTACK, _json.GetField("attack_char_list"));
            this.SetList(CharType.CT_DEFENSE, _json.GetField("defense_char_list"));
            this.SetList(CharType.CT_MAGIC, _json.GetField("magic_char_list"));
            this.SetList(CharType.CT_RECOVERY, _json.GetField("recovery_char_list"));
        }
        return base.RequestComplete(_returnCode);
    }

    private void SetList(CharType _charType, JSONObject _json)
    {
        // A list absent from the reply arrives as null and is skipped; entries inside a list that
        // lack char_code are skipped as well.
        if (_json != null)
        {
            GameUtil.Log("DuelPopularCharRequest - SetList // CharType " + _charType);
            int i = 0;
            int count = _json.Count;

            while (i < count)
            {
                JSONObject obj = _json[i];
                if (obj.HasField("char_code"))
                {
                    int _charCode = Convert.ToInt32(base.GetJsonToString(obj, "char_code"));
                    int _selectCount = Convert.ToInt32(base.GetJsonToString(obj, "select_count"));
                    PopularCharManager.SetPopularCharRank(PopularCharTabType.PCTT_DUEL, _charType, (PopularCharWeekType) this._requestWeekType, _charCode, _selectCount);
                    // For week type 1 each entry is also stored as the previous rank, so one reply
                    // fills both tables.
                    if (this._requestWeekType == 1)
                    {
                        PopularCharManager.SetPopularCharPrevRank(PopularCharTabType.PCTT_DUEL, _charType, _charCode, _selectCount);
                    }
                }
                i++;
            }
        }
    }
}
