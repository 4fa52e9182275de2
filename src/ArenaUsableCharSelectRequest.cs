/// <summary>
/// Loads the saved arena character list. On RESULT_OK the reply's char_inven_index_list string goes
/// to ArenaManager, and every result, success or not, reaches RequestComplete.
/// </summary>
public class ArenaUsableCharSelectRequest : WebRequestBasic
{
	public ArenaUsableCharSelectRequest(RequestCompleteDelegate _onDelegate)
		: base("arenaUsableCharSelect", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int idx = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch ((RequestResult)idx)
		{
		case RequestResult.RESULT_OK:
			ArenaManager.SetUsableCharList(GetJsonToString(_json, "char_inven_index_list"));
			break;
		}
		return RequestComplete(idx);
	}
}
