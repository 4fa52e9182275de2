/*
 * Posts a cookie to the server and parses the returned result code, reporting a not-match result
 * to WebServerModule before completing.
 */
using UnityEngine;

public class CheckXigncodeRequest : WebRequestBasic
{
	public CheckXigncodeRequest(string _cookie, RequestCompleteDelegate _onDelegate)
        : base("checkXigncode", _onDelegate)
    {
		_requestJson.AddField("xigncode_cookie", _cookie);
    }

	public override int OnRequestParse(JSONObject _json)
    {
        int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		switch (resultTemp)
		{
			// OK returns here, skipping RequestComplete; every other code, including not-match,
			// falls through to it.
			case (int)RequestResult.RR_OK:
				return resultTemp;
			case (int)RequestResult.RR_XIGNCODE_NOTMATCH:
				WebServerModule.instance.ExceptionXigncodeNotMatch();
				GameUtil.Log(" CheckXigncodeResult Fail DecSeed ");
				break;
		}

		return RequestComplete(resultTemp);
    }
}
