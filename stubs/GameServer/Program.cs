// Runs the game-server stand-in until Enter is pressed: GameServer [port] [reply folder].
using System;
using System.IO;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] _args)
		{
			int _port = _args.Length > 0 ? int.Parse(_args[0]) : 5315;
			string _folder = _args.Length > 1 ? _args[1] : Path.Combine(AppContext.BaseDirectory, "replies");
			using (GameServerStandIn _server = new GameServerStandIn(_port, _folder))
			{
				_server.Start();
				Console.WriteLine("[server] 127.0.0.1:" + _port + " answering from " + _folder);
				Console.ReadLine();
			}
		}
	}
}
