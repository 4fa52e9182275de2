/// <summary>
/// Sends an error log string to the server and passes the returned result code straight to
/// RequestComplete.
/// </summary>
public class ErrorLogRequest : WebRequestBasic
{
	public ErrorLogRequest(string _errorLog, RequestCompleteDelegate _onDelegate)
		: base("loggingReport", _onDelegate)
	{
		_requestJson.AddField("log", _errorLog);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = int.Parse(GetJsonToString(_json, "result"));
		return RequestComplete(result);
	}
}
