/*
 * Sends a charSoulItemMount request for a character, a soul item and a slot. On success it plays
 * the equip sound. Three "already mounted" conflict results send OnErrorEquipmentSave, with a
 * localized message, to the stored GameObject and return before RequestComplete. Any other result
 * goes through RequestComplete.
 */
using System;
using UnityEngine;

public class CharSoulItemMountRequest : WebRequestBasic
{
    /// <summary>
    /// Target of the conflict error messages. It is read without a null check in those branches, so
    /// it must be set whenever a conflict result can arrive.
    /// </summary>
    public GameObject _thisObj = null;
    public CharSoulItemMountRequest(ViewerCardInfo _data, GameObject _obj, RequestCompleteDelegate _onDelegate)
    : base("charSoulItemMount", _onDelegate)
    {
        _thisObj = _obj;
        _requestJson.AddField("char_inven_index", _data.GetCharInvenIndex().ToString());
        _requestJson.AddField("soul_item_inven_index", _data.GetOtherInvenIndex().ToString());
        _requestJson.AddField("slot_type", _data.GetCount().ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
            case (int)ChangeEquipmentResultType.CERT_SUCCESS:
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeEquip);
                break;
            case (int)ChangeEquipmentResultType.CERT_SAME_CHAR_NAME_IS_ALREADY_MOUNTED:
                // The message is delivered only while the object is active in the hierarchy. The
                // result is returned either way.
                if (_thisObj.activeInHierarchy == true)
                {
                    _thisObj.SendMessage("OnErrorEquipmentSave", LocalTextData.GetLocalText(6679));
                }
                return result;
            case (int)ChangeEquipmentResultType.CERT_SAME_RUNE_TYPE_IS_ALREADY_MOUNTED:
                if (_thisObj.activeInHierarchy == true)
                {
                    _thisObj.SendMessage("OnErrorEquipmentSave", LocalTextData.GetLocalText(6680));
                }
                return result;
            case (int)ChangeEquipmentResultType.CERT_SAME_SETID_IS_ALREADY_MOUNTED:
                if (_thisObj.activeInHierarchy == true)
                {
                    _thisObj.SendMessage("OnErrorEquipmentSave", LocalTextData.GetLocalText(6681));
                }
                return result;
        }
        // Success and unhandled results reach RequestComplete. The conflict results never do.
        return RequestComplete(result);
    }
}
