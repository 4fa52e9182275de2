/// <summary>
/// Sets or clears the lock on one soul item by its inventory index. The response supplies only a
/// result code, which goes straight to RequestComplete with no local state change.
/// </summary>
public class SoulItemInvenLockRequest : WebRequestBasic
{
	public SoulItemInvenLockRequest(uint _invenIndex, byte _invenLock, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("soulItemInvenLock", _onDelegate)
	{
		_requestJson.AddField("inven_index", _invenIndex.ToString());
		_requestJson.AddField("inven_lock", _invenLock.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int _result = int.Parse(GetJsonToString(_json, "result"));
		return RequestComplete(_result);
	}
}
