/*
 * Sends a serialized deck string to the server. Result codes 1 to 4 each show a message box and
 * return the code directly, without RequestComplete. A zero result, and any code above 4, reaches
 * RequestComplete. Case 3 builds its text from the owner's current use count for the mode's
 * limited character group, so it reads battle and mode data at parse time.
 */
using UnityEngine;

public class NewStarDuelDeckSaveRequest : WebRequestBasic
{
    /// <summary>
    /// Values run 1 to 4 in declaration order, the same numbers the switch in OnRequestParse tests
    /// as literals.
    /// </summary>
    private enum NewStarDuelDeckSaveType
    {
        NSDDST_NOTMATCH = 1     // 삭제를 원하는 캐릭터가 덱에 없습니다
        , NSDDST_LIMIT_STAR     // 한 성급에 6초과 캐릭터를 사용하여 덱을 구성할 수 없다.
        , NSDDST_LIMIT_STAR_COUNT
        , NSDDST_BAN_CHAR_USE
    }

    public NewStarDuelDeckSaveRequest(string _duelDeckString, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("updateNewStarDuelDeckList", _onDelegate)
    {
        // The string goes out unchanged; its layout is whatever the caller built.
        _requestJson.AddField("deck_list", _duelDeckString);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (requestResult)
        {
            // 1. 성공
            case 0:
                break;

            // 덱에 해당하는 캐릭터가 없을 경우
            case 1:

                // Each message box appears only when FindObjectManager.instance exists, but the
                // failure code is returned either way.
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData("DDST_NOTMATCH", null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

                return requestResult;

            // 성급이 한도가 초과되었을 경우
            case 2:

                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2846), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

                return requestResult;

            // 성급 개수 한도가 초과되었을 경우
            case 3:

                if (FindObjectManager.instance)
                {
                    // The count comes from the owner's play data for the group code in
                    // NewStarDuelData. Replace swaps every "@" in local text 2847 for it, so a
                    // count of 3 turns "@" into "3".
                    int count = BattlePlayManager.GetOwnerPlayData().GetGroupCodeUseCount(NewStarDuelData.GetData()._charLimitCountGroupCode);
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2847).Replace("@", count.ToString()), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                return requestResult;

            // 금지 캐릭터 사용 케이스
            case 4:
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2848), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return requestResult;
        }

        // Reached for 0 and for any code outside 1 to 4, since those have no case of their own.
        return RequestComplete(requestResult);
    }
}
