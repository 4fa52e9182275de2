/*
 * Sends a charSoulItemDetach request with the character index, the slot taken from the card's
 * GetCount value and the soul item index. On success it only plays the detach sound, and every
 * result is passed to RequestComplete.
 */
using System;

public class CharSoulItemDetachRequest : WebRequestBasic
{
    public CharSoulItemDetachRequest(ViewerCardInfo _data, RequestCompleteDelegate _onDelegate)
    : base("charSoulItemDetach", _onDelegate)
    {
        _requestJson.AddField("char_inven_index", _data.GetCharInvenIndex().ToString());
        _requestJson.AddField("slot_type", _data.GetCount().ToString());
        _requestJson.AddField("soul_item_inven_index", _data.GetOtherInvenIndex().ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
            case (int)ChangeEquipmentResultType.CERT_SUCCESS:
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeDetach);
                break;
        }
        return RequestComplete(result);
    }
}
