/*
 * Queries the web-view event issue count and, on result 0, pushes it to the WebViewEventIssue
 * instance before the completion delegate fires.
 */
using UnityEngine;

public class WebEventIssueRequest : WebRequestBasic
{
    public WebEventIssueRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("webViewEventCheck", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
            case 0:
                // When no instance exists the count is dropped, but the delegate still fires.
                if(WebViewEventIssue.instance)
                {
                    WebViewEventIssue.instance.SetIssueCount(int.Parse(GetJsonToString(_json, "issue_count")));
                }
                break;
        }

        return RequestComplete(result);
    }
}
