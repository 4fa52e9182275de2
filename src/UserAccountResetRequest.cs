/*
 * Sends the user's input text to reset the user account. Code 0 saves the reset time and loads
 * level 1 directly, and code 1 shows a message box. Every code, including others, reaches
 * RequestComplete.
 */
using UnityEngine;

public class UserAccountResetRequest : WebRequestBasic
{
    public UserAccountResetRequest(string _inputtext, RequestCompleteDelegate _onDelegate) : base("resetUserId", _onDelegate)
    {
        this._requestJson.AddField("input_text", _inputtext);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (_result)
        {
            case 0:
                // The reset time is saved before the level load starts.
                UserDataManager.SaveAccountResetTime();

                LoadingManager.LoadLevelDirect(1);
                break;

            case 1:
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1767), null, MsgBoxType.MSG_SHADOW_OK));

                break;
        }
        
        return this.RequestComplete(_result);
    }
}
