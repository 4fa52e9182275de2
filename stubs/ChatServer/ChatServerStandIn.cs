// Plain stand-in for the game's chat channel server (another program, not rebuilt here): one channel on a
// UDP port of 127.0.0.1, speaking the client's UTF-8 JSON datagrams with string fields. A client that
// pings ("t" 2: "u" user index, "i" id, "g" guild) is in the channel; it gets a ping back, and on its first
// ping the messages of the enter file (one JSON message a line). A chat line ("t" 3) and a party advert
// ("t" 8) go to the other clients of the channel, a guild line ("t" 6) to the other clients of the same
// guild, each with the sender's id ("i"); a relay ("t" 5) goes to the client whose user index is its
// "tu"; a channel move ("t" 7) takes the client out. No game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ChatServer
{
	public class ChatServerStandIn : IDisposable
	{
		class Client
		{
			public IPEndPoint _endPoint;
			public string _userIndex;
			public string _id;
			public string _guild;
		}

		private readonly UdpClient _socket;
		private readonly string[] _enterMessages;
		private readonly List<Client> _clients = new List<Client>();

		public Action<string> _log = Console.WriteLine;

		public ChatServerStandIn(int _port, string _enterMessageFile)
		{
			_socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, _port));
			_enterMessages = File.Exists(_enterMessageFile) ? File.ReadAllLines(_enterMessageFile) : new string[0];
		}

		public void Start()
		{
			Task.Run(Serve);
		}

		public void Dispose()
		{
			_socket.Dispose();
		}

		private async Task Serve()
		{
			while (true)
			{
				UdpReceiveResult _received;
				try
				{
					_received = await _socket.ReceiveAsync();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(JsonNode.Parse(Encoding.UTF8.GetString(_received.Buffer)) as JsonObject, _received.RemoteEndPoint);
				}
				catch (Exception _exception)
				{
					_log("[chat] dropped a packet: " + _exception.Message);
				}
			}
		}

		private void Answer(JsonObject _packet, IPEndPoint _from)
		{
			string _type = Field(_packet, "t");
			_log("[chat] " + _from + " " + _packet.ToJsonString());
			Client _sender;
			lock (_clients)
			{
				_sender = _clients.Find(_c => _c._endPoint.Equals(_from));
			}
			switch (_type)
			{
			case "2":
				if (_sender == null)
				{
					_sender = new Client { _endPoint = _from };
					lock (_clients)
					{
						_clients.Add(_sender);
					}
					Send(new JsonObject { ["t"] = "2" }, _from);
					foreach (string _line in _enterMessages)
					{
						if (_line.Trim().Length > 0)
						{
							Send(JsonNode.Parse(_line) as JsonObject, _from);
						}
					}
				}
				else
				{
					Send(new JsonObject { ["t"] = "2" }, _from);
				}
				_sender._userIndex = Field(_packet, "u");
				_sender._id = Field(_packet, "i");
				_sender._guild = Field(_packet, "g");
				break;
			case "3":
			case "6":
			case "8":
				JsonObject _relayLine = new JsonObject { ["t"] = _type, ["u"] = Field(_packet, "u"), ["i"] = _sender == null ? string.Empty : _sender._id, ["c"] = Field(_packet, "c"), ["et"] = Field(_packet, "et"), ["ec"] = Field(_packet, "ec") };
				foreach (Client _client in Clients())
				{
					if (_client != _sender && (_type != "6" || (_sender != null && _client._guild == _sender._guild)))
					{
						Send((JsonObject)_relayLine.DeepClone(), _client._endPoint);
					}
				}
				break;
			case "5":
				foreach (Client _client in Clients())
				{
					if (_client._userIndex == Field(_packet, "tu"))
					{
						Send((JsonObject)_packet.DeepClone(), _client._endPoint);
					}
				}
				break;
			case "7":
				lock (_clients)
				{
					_clients.Remove(_sender);
				}
				break;
			}
		}

		private List<Client> Clients()
		{
			lock (_clients)
			{
				return new List<Client>(_clients);
			}
		}

		private static string Field(JsonObject _packet, string _name)
		{
			JsonNode _node = _packet[_name];
			return _node == null ? string.Empty : _node.ToString();
		}

		private void Send(JsonObject _message, IPEndPoint _to)
		{
			byte[] _bytes = Encoding.UTF8.GetBytes(_message.ToJsonString());
			_socket.Send(_bytes, _bytes.Length, _to);
		}
	}
}
