// Plain stand-in for the arena's match (room) server (another program, not rebuilt here): the rooms of
// the matches the game server makes, on a UDP port of 127.0.0.1, in the client's UTF-8 JSON datagrams
// with string fields. A player pings every 2 s ("t" 0: "r" room, "u" user index, "s" the state it is in,
// "c" its placements of the step); each ping is answered with the room's state ("t" 1, "r", "s") and,
// while the other side is a client in the draft, that side's placements behind the seconds the step has
// run ("c" "seconds*state*deck"). The room goes from its first ping to step 1; red places in steps 1, 3
// and 5, blue in 2, 4 and 6, and a player ends its step by pinging the next state; after step 6 comes
// the battle (state 8). The teams are those of the game server's match reply (its "owner_team" for the
// player, the other team for its "enemy_index"); a side no client holds passes its step at the ping after
// the room announced it. A player's first ping (state 0) in a room past its draft starts the room afresh
// (the game server's next match in the same room index). An observer's ping ("t" 1) passes the steps
// of the sides no client holds as a player's does (a watched match of two other players: both sides) and
// gets the room's state as "t" 10, with the placements of the side on turn. An emoticon ("t" 9) goes to
// the client whose user index is its "u". No game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ArenaServer
{
	public class ArenaServerStandIn : IDisposable
	{
		/// <summary>The room states the client counts through (its ArenaRoomState).</summary>
		const int STATE_INIT = 0;
		const int STATE_STEP1 = 2;
		const int STATE_STEP6 = 7;
		const int TEAM_BLUE = 1;
		const int TEAM_RED = 2;

		class Seat
		{
			public IPEndPoint _endPoint;
			public string _userIndex;
			public string _content = string.Empty;
		}

		class Room
		{
			public int _state = STATE_INIT;
			public int _announcedState = STATE_INIT;
			public DateTime _stateStart = DateTime.Now;
			public readonly Dictionary<int, Seat> _seats = new Dictionary<int, Seat>();
		}

		private readonly UdpClient _socket;
		private readonly string _matchReplyFile;
		private readonly Dictionary<string, Room> _rooms = new Dictionary<string, Room>();

		public Action<string> _log = Console.WriteLine;

		public ArenaServerStandIn(int _port, string _matchReplyFile)
		{
			_socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, _port));
			this._matchReplyFile = _matchReplyFile;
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
					_log("[arena] dropped a packet: " + _exception.Message);
				}
			}
		}

		private void Answer(JsonObject _packet, IPEndPoint _from)
		{
			string _type = Field(_packet, "t");
			string _roomIndex = Field(_packet, "r");
			lock (_rooms)
			{
				Room _room;
				if (_rooms.TryGetValue(_roomIndex, out _room) == false)
				{
					_room = new Room();
					_rooms.Add(_roomIndex, _room);
				}
				if (_type == "0" && _room._state > STATE_STEP6 && Field(_packet, "s") == STATE_INIT.ToString())
				{
					_room = new Room();
					_rooms[_roomIndex] = _room;
				}
				if (_type == "9")
				{
					foreach (Seat _seat in _room._seats.Values)
					{
						if (_seat._userIndex == Field(_packet, "u"))
						{
							Send(_packet, _seat._endPoint);
						}
					}
					return;
				}
				if (_type == "1")
				{
					PassStep(_room);
					Send(StateReply("10", _roomIndex, _room, StepTeam(_room._state)), _from);
					return;
				}
				if (_type != "0")
				{
					return;
				}
				Seat _sender = new Seat { _endPoint = _from, _userIndex = Field(_packet, "u"), _content = Field(_packet, "c") };
				int _senderTeam = TeamOf(_sender._userIndex);
				_room._seats[_senderTeam] = _sender;
				int _senderState = int.Parse(Field(_packet, "s"));
				if (_senderState == _room._state + 1 && _room._state >= STATE_STEP1 && _room._state <= STATE_STEP6 && StepTeam(_room._state) == _senderTeam)
				{
					SetState(_room, _senderState);
				}
				PassStep(_room);
				foreach (KeyValuePair<int, Seat> _seat in _room._seats)
				{
					Send(StateReply("1", _roomIndex, _room, TEAM_BLUE + TEAM_RED - _seat.Key), _seat.Value._endPoint);
				}
			}
		}

		/// <summary>
		/// A ping's turn of the room: its first ping starts step 1, and a step of a side no client holds passes at the ping
		/// after the room announced it.
		/// </summary>
		private void PassStep(Room _room)
		{
			if (_room._state == STATE_INIT)
			{
				SetState(_room, STATE_STEP1);
			}
			else if (_room._state <= STATE_STEP6 && _room._announcedState == _room._state && _room._seats.ContainsKey(StepTeam(_room._state)) == false)
			{
				SetState(_room, _room._state + 1);
			}
			_room._announcedState = _room._state;
		}

		/// <summary>
		/// The room's state and, in the draft, the placements of that team's client behind the seconds the
		/// step has run.
		/// </summary>
		private static JsonObject StateReply(string _type, string _roomIndex, Room _room, int _team)
		{
			JsonObject _reply = new JsonObject { ["t"] = _type, ["r"] = _roomIndex, ["s"] = _room._state.ToString() };
			Seat _seat;
			if (_room._state >= STATE_STEP1 && _room._state <= STATE_STEP6 && _room._seats.TryGetValue(_team, out _seat) && _seat._content.Length > 0)
			{
				_reply["c"] = (int)(DateTime.Now - _room._stateStart).TotalSeconds + "*" + _seat._content;
			}
			return _reply;
		}

		private void SetState(Room _room, int _state)
		{
			_log("[arena] room state " + _room._state + " -> " + _state);
			_room._state = _state;
			_room._stateStart = DateTime.Now;
		}

		/// <summary>Red places in steps 1, 3 and 5, blue in 2, 4 and 6.</summary>
		private static int StepTeam(int _state)
		{
			return (_state - STATE_STEP1) % 2 == 0 ? TEAM_RED : TEAM_BLUE;
		}

		/// <summary>The team of a user, from the match the game server made.</summary>
		private int TeamOf(string _userIndex)
		{
			JsonObject _match = JsonNode.Parse(File.ReadAllText(_matchReplyFile)) as JsonObject;
			int _ownerTeam = int.Parse(Field(_match, "owner_team"));
			return _userIndex == Field(_match, "enemy_index") ? TEAM_BLUE + TEAM_RED - _ownerTeam : _ownerTeam;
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
