using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// The game server stand-in on a free local port for one test, with the game's chosen server entry
/// (LocaleIPBasicList group 1) pointed at it; Dispose puts the entry back.
/// </summary>
public sealed class TestGameServer : IDisposable
{
	readonly string _replyFolder = Path.Combine(Path.GetTempPath(), "game-replies-" + Guid.NewGuid().ToString("N"));
	readonly int _userSelectRegion = AppLocaleData.GetUserSelectRegion();
	readonly string _requestURL;
	public readonly GameServer.GameServerStandIn _standIn;

	public TestGameServer()
	{
		Directory.CreateDirectory(_replyFolder);
		TcpListener _probe = new TcpListener(IPAddress.Loopback, 0);
		_probe.Start();
		int _port = ((IPEndPoint)_probe.LocalEndpoint).Port;
		_probe.Stop();
		_standIn = new GameServer.GameServerStandIn(_port, _replyFolder);
		_standIn._log = _line => { };
		_standIn.Start();

		AppLocaleData.SetUserSelectRegion(1);
		AppLocaleData.SetIPBasic(string.Empty, 1);
		_requestURL = AppLocaleData.GetIpBasicByGroupCode(1)._requestURL;
		AppLocaleData.GetIpBasicByGroupCode(1)._requestURL = "http://127.0.0.1:" + _port + "/";
	}

	public void Reply(string _endpoint, string _json)
	{
		File.WriteAllText(Path.Combine(_replyFolder, _endpoint + ".json"), _json);
	}

	public void Dispose()
	{
		_standIn.Dispose();
		AppLocaleData.GetIpBasicByGroupCode(1)._requestURL = _requestURL;
		AppLocaleData.SetUserSelectRegion(_userSelectRegion);
		Directory.Delete(_replyFolder, true);
	}
}
