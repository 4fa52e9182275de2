using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The chat channel over UDP: the game joins a channel through its "enterChannel" request, whose reply
/// points it at the test's own socket on loopback, which plays the chat server.
/// </summary>
public class ChannelChatTests : IDisposable
{
	readonly TestGameServer _server;
	readonly UdpClient _chatServer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

	public ChannelChatTests()
	{
		TestEngine.Reset();
		LoadingManager.LoadingComplete();
		_server = new TestGameServer();
		_chatServer.Client.ReceiveTimeout = 5000;
		UserDataManager.UserData.SetUserIndex(501);
		UserDataManager.UserData.SetID("tester");

		// Below the game-ready level, so ChannelManager's ping loop neither pings nor makes the socket.
		new GameObject("AppMonitor").AddComponent<AppMonitor>();
		new GameObject("ChannelManager").AddComponent<ChannelManager>();
		new GameObject("UDPModule").AddComponent<UDPModule>();

		int _port = ((IPEndPoint)_chatServer.Client.LocalEndPoint).Port;
		_server.Reply("enterChannel", "{\"result\":0,\"channel_index\":3,\"channel_ip\":\"127.0.0.1\",\"channel_port\":" + _port + ",\"max_channel\":10}");
		WebServerModule.instance.Request(new EnterChannelRequest(0, null));
		Assert.True(EngineHost.RunUntil(() => ChannelManager.instance.GetChannelIndex() == 3, 10));
		// As ServerPingPong does when it finds no live socket.
		UDPModule.instance.CreateSocket();
	}

	public void Dispose()
	{
		if (UDPModule.instance != null)
			UDPModule.instance.Shutdown();
		_chatServer.Dispose();
		_server.Dispose();
		LoadingManager.LoadingComplete();
		// The chat reads its tables with no bundle there: forget that failed load, so a later start downloads it.
		AssetBundles.AssetBundleManager.ReGameInit();
		ResourceManager.ReGameInit();
	}

	JSONObject SendChatAndReceive(string _text, out IPEndPoint _gameEndPoint)
	{
		ChannelManager.instance.SendChat(ChannelTabType.CTT_NORMAL, _text, 0, string.Empty);
		_gameEndPoint = new IPEndPoint(IPAddress.Any, 0);
		return new JSONObject(Encoding.UTF8.GetString(_chatServer.Receive(ref _gameEndPoint)));
	}

	bool IsFiled(string _text)
	{
		return ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).Exists(_item => _item.GetChatText() == _text);
	}

	/// <summary>
	/// A URJT_CHAT (3) packet as UDPRequestBasic.GetBufferToJson reads it.
	/// </summary>
	static byte[] ChatPacket(uint _userIndex, string _id, string _text)
	{
		return Encoding.UTF8.GetBytes("{\"t\":\"3\",\"u\":\"" + _userIndex + "\",\"i\":\"" + _id
			+ "\",\"c\":\"" + _text + "\",\"et\":\"0\",\"ec\":\"\"}");
	}

	[Fact]
	public void ChatSendReachesTheChannelServerAsTheGamesPacket()
	{
		JSONObject _packet = SendChatAndReceive("  hello all ", out IPEndPoint _gameEndPoint);

		// A chat goes out under the code the server's chat comes back with (3, as ChatPacket writes it).
		Assert.Equal("3", _packet["t"].str);
		Assert.Equal("501", _packet["u"].str);
		Assert.Equal("hello all", _packet["c"].str);
		Assert.Equal("0", _packet["et"].str);
		Assert.Equal(string.Empty, _packet["ec"].str);
		ChannelChatItem _own = ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).FindLast(_item => _item.GetChatType() == ChannelChatItemType.CCIT_CHAT);
		Assert.Equal("  hello all ", _own.GetChatText());
		Assert.Equal(501u, _own.GetUserIndex());
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void ServerChatIsFiledInTheNormalTab()
	{
		SendChatAndReceive("hi", out IPEndPoint _gameEndPoint);

		_chatServer.Send(ChatPacket(77, "other", "hi from the server"), _gameEndPoint);

		Assert.True(EngineHost.RunUntil(() => IsFiled("hi from the server"), 10));
		ChannelChatItem _item = ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).Find(_i => _i.GetChatText() == "hi from the server");
		Assert.Equal(ChannelChatItemType.CCIT_CHAT, _item.GetChatType());
		Assert.Equal(77u, _item.GetUserIndex());
		Assert.Equal("[other]:", _item.GetChatUserID());
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void PacketFromAnotherEndPointIsDropped()
	{
		SendChatAndReceive("hi", out IPEndPoint _gameEndPoint);
		using UdpClient _stranger = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

		_stranger.Send(ChatPacket(66, "stranger", "from a stranger"), _gameEndPoint);
		_chatServer.Send(ChatPacket(77, "other", "from the server"), _gameEndPoint);

		Assert.True(EngineHost.RunUntil(() => IsFiled("from the server"), 10));
		Assert.False(IsFiled("from a stranger"));
	}
}
