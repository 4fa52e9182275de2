/*
 * Fetches a list of recovery event indexes and records each create_index through
 * RecoveryRewardManager. A non-success code completes at once, and children without create_index
 * are skipped.
 */
using System;

public class RecoveryLimitListRequest : WebRequestBasic
{
    public RecoveryLimitListRequest(RequestCompleteDelegate _onDelegate) : base("selectRecoveryLimitList", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(GetJsonToString(_json, "result"));
        if (requestResult != REQUEST_RESULT_SUCCESS)
        {
            return RequestComplete(requestResult);
        }

        for (int jsonIndex = 0; jsonIndex < _json.Count; jsonIndex++)
        {
            JSONObject subJson = _json[jsonIndex];

            if (subJson.GetField("create_index") == null)
            {
                continue;
            }

            // Convert.ToUInt32 throws OverflowException on a negative index.
            RecoveryRewardManager.InsertRecoveryEventData(Convert.ToUInt32(GetJsonToString(subJson, "create_index")));
        }

        return RequestComplete(requestResult);
    }
}
