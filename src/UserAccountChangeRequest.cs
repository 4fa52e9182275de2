/*
 * Sends an account-transfer key and shows the outcome in a message box. On success the box is
 * given the owner object, and the method returns without RequestComplete. The invalid-key and
 * same-account codes show their own messages and then reach RequestComplete, while any other code
 * returns directly.
 */
using UnityEngine;

public class UserAccountChangeRequest : WebRequestBasic
{
    private GameObject _objectOwner;

    public UserAccountChangeRequest(GameObject _objectOwner, string _changeKey, RequestCompleteDelegate _onDelegate) : base("changeDevice", _onDelegate)
    {
        this._objectOwner = _objectOwner;
        this._requestJson.AddField("device_change_key", _changeKey);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        // The integer code is cast to UserAccountChangeResult, so a code with no matching member
        // goes to the default branch.
        switch ((UserAccountChangeResult)_result)
        {
            case UserAccountChangeResult.UACR_OK:
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2574), this._objectOwner, MsgBoxType.MSG_SHADOW_OK)); // 계정이관에 성공했습니다.

                return _result;

            case UserAccountChangeResult.UACR_INVAILD_KEY:
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2575), null, MsgBoxType.MSG_SHADOW_OK)); // 잘못되거나 제한 시간이 초과된 계정인증번호입니다.

                break;

            case UserAccountChangeResult.UACR_SAME_ACCOUNT:
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2573), null, MsgBoxType.MSG_SHADOW_OK)); // 이관할 계정과 현재 계정이 일치합니다.

                break;

            default:
                return _result;
        }

        return this.RequestComplete(_result);
    }
}
