/*
 * Fetches the owner's rune-mode clear data. On result 0 it stores the values of tab0 through tab5
 * under tab indices 0 to 5, one call each. Every result ends in RequestComplete.
 */
using UnityEngine;

using System;

public class OwnerRuneModeData : WebRequestBasic
{
    public OwnerRuneModeData(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("userRuneModeData", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                // Each value is read as a string and parsed with int.Parse, so each tab field must
                // hold an integer.
                SpecialModeManager.SetRuneStageClearData(00, int.Parse(GetJsonToString(_json, "tab0")));
                SpecialModeManager.SetRuneStageClearData(01, int.Parse(GetJsonToString(_json, "tab1")));
                SpecialModeManager.SetRuneStageClearData(02, int.Parse(GetJsonToString(_json, "tab2")));
                SpecialModeManager.SetRuneStageClearData(03, int.Parse(GetJsonToString(_json, "tab3")));
                SpecialModeManager.SetRuneStageClearData(04, int.Parse(GetJsonToString(_json, "tab4")));
                SpecialModeManager.SetRuneStageClearData(05, int.Parse(GetJsonToString(_json, "tab5")));
                break;
        }

        return RequestComplete(_resultType);
    }
}
