/// <summary>
/// Asks the server to check the connect-time events of the player, from the lobby or after a
/// battle; any reward arrives as mail.
/// </summary>
public class ConnectEventCheck : WebRequestBasic
{
	public ConnectEventCheck(bool _isBattleEnd, RequestCompleteDelegate _onDelegate)
		: base("connectEventCheck", _onDelegate)
	{
		_requestJson.AddField("battle_end", _isBattleEnd ? 1 : 0);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int _result = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));
		return RequestComplete(_result);
	}
}
