using System.Net;
using System.Net.Sockets;
using System.Text;
using Host;
using UnityEngine;
using Xunit;

public class CommunityTests
{
	/// <summary>
	/// The chat job: the lobby's chat button opens the channel window, the player's line goes through the
	/// chat stand-in to another player of the channel (the test), whose line comes back into the list;
	/// a channel number typed in moves the player to that channel.
	/// </summary>
	[Fact]
	public void AChatLineReachesTheChannelAndAnotherPlayersLineComesBack()
	{
		using (Program.Session _session = LobbyStart.Start())
		using (UdpClient _other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_other.Client.ReceiveTimeout = 5000;
			Send(_other, "{\"t\":\"2\",\"u\":\"77\",\"i\":\"other\",\"g\":\"0\"}");
			Receive(_other);

			GameObject.Find("ChannelButton").SendMessage("OnClick");
			ChannelWindow _window = LobbyStart.Find<ChannelWindow>();
			_window._inputChat.value = "hello channel";
			_window.OnClickSend();
			// The chat stand-in's enter messages (pings) come to the other player first.
			JSONObject _line = Receive(_other);
			while (_line["t"].str == "2")
			{
				_line = Receive(_other);
			}
			Assert.Equal("3", _line["t"].str);
			Assert.Equal("hello channel", _line["c"].str);
			Assert.Equal("local", _line["i"].str);

			Send(_other, "{\"t\":\"3\",\"u\":\"77\",\"c\":\"hi back\",\"et\":\"0\",\"ec\":\"\"}");
			LobbyStart.RunUntil(() => ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).Exists(_item => _item.GetChatText() == "hi back" && _item.GetUserIndex() == 77));

			_window._inputChannel.value = "2";
			_window.OnClickChannelMove();
			LobbyStart.RunUntil(() => _session.Requests("enterChannel").Exists(_body => _body.Contains("\"channel\":\"2\"")));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	static void Send(UdpClient _client, string _json)
	{
		byte[] _bytes = Encoding.UTF8.GetBytes(_json);
		_client.Send(_bytes, _bytes.Length, new IPEndPoint(IPAddress.Loopback, Program.ChatPort));
	}

	static JSONObject Receive(UdpClient _client)
	{
		IPEndPoint _from = new IPEndPoint(IPAddress.Any, 0);
		return new JSONObject(Encoding.UTF8.GetString(_client.Receive(ref _from)));
	}
}
