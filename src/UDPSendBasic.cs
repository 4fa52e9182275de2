/*
 * Base packet that holds JSON and its cached UTF-8 bytes, which are what actually get sent.
 */
using UnityEngine;

public class UDPSendBasic
{
	protected byte[] _sendByte;
	protected JSONObject _sendJson;

	public UDPSendBasic()
	{
	}

	public byte[] GetBytes() { return _sendByte; }
	public void SetJson(JSONObject _json)
	{
		_sendJson = _json;
		// Later edits to the JSONObject are not sent until it is re-encoded.
		_sendByte = System.Text.Encoding.UTF8.GetBytes(_sendJson.ToString());
	}
}
