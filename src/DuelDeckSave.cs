/*
 * Uploads the duel deck string under updateDuelDeckList. Success and unknown codes go through
 * RequestComplete, while code 1 shows the DDST_NOTMATCH message box and returns without it.
 */
using System;
using UnityEngine;

public class DuelDeckSave : WebRequestBasic
{
    public DuelDeckSave(string _duelDeckString, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("updateDuelDeckList", _onDelegate)
    {
        base._requestJson.AddField("deck_list", _duelDeckString);
    }


    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (_returnCode)
        {
            case 0:
                break;

            // Code 1 returns straight away, so RequestComplete is not called for it, and the
            // message box appears only when FindObjectManager.instance exists.
            case 1:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData("DDST_NOTMATCH", null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty,
                                                                                string.Empty, "GUI1*textbar_char1"));
                }
                return _returnCode;

            default:
                return base.RequestComplete(_returnCode);
        }
        return base.RequestComplete(_returnCode);
    }

    private enum DuelDeckSaveType
    {
        DDST_NOTMATCH = 1
    }
}
