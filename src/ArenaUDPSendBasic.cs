/*
 * Builds the UTF-8 JSON packets the client sends to the arena server. The constructor chosen by
 * the type of the first argument gives either a state packet, whose "u" is the local user index
 * and whose "s" starts at 0, or an emoticon packet with no "s" field. The setters rewrite fields
 * and then re-encode the bytes.
 */
using UnityEngine;
using System.Net.Sockets;

public class ArenaUDPSendBasic : UDPSendBasic
{
	/// <summary>
	/// Called with an int first argument, this overload is chosen over the uint one below.
	/// </summary>
	public ArenaUDPSendBasic(int _requestJsonType, uint _roomIndex)
	{
		_sendJson = new JSONObject();
		_sendJson.AddField("t", _requestJsonType.ToString());
		_sendJson.AddField("r", _roomIndex.ToString());
		_sendJson.AddField("u", UserDataManager.UserData.GetUserIndex().ToString());
		_sendJson.AddField("s", ((int)0).ToString());
		_sendJson.AddField("c", string.Empty);
		_sendByte = System.Text.Encoding.UTF8.GetBytes(_sendJson.ToString());
	}

	/// <summary>
	/// Here "u" holds the emoticon target owner rather than the local user.
	/// </summary>
	public ArenaUDPSendBasic(uint _emoticonTargetOwnerIndex, uint _roomIndex)
	{
		_sendJson = new JSONObject();
		_sendJson.AddField("t", ((int)UDPRequestJsonType.URJT_ARENA_EMOTICON).ToString());
		_sendJson.AddField("r", _roomIndex.ToString());
		_sendJson.AddField("u", _emoticonTargetOwnerIndex.ToString());
		_sendJson.AddField("c", string.Empty);
		_sendByte = System.Text.Encoding.UTF8.GetBytes(_sendJson.ToString());
	}

	/// <summary>
	/// Each field is removed before it is added, so the packet never holds two "s" or "c" keys. The
	/// bytes are then re-encoded, because GetBytes returns only the cached array.
	/// </summary>
	public void SetArenaContent(int _state, string _content)
	{
		_sendJson.RemoveField("s");
		_sendJson.AddField("s", _state.ToString());
		_sendJson.RemoveField("c");
		_sendJson.AddField("c", _content);
		_sendByte = System.Text.Encoding.UTF8.GetBytes(_sendJson.ToString());
	}

	/// <summary>
	/// Replaces only "c" and re-encodes the bytes.
	/// </summary>
	public void SetArenaEmoticon(int _emoticonIndex)
	{
		_sendJson.RemoveField("c");
		_sendJson.AddField("c", _emoticonIndex.ToString());
		_sendByte = System.Text.Encoding.UTF8.GetBytes(_sendJson.ToString());
	}
}
