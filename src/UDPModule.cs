/*
 * Sends and receives JSON packets over a single UDP socket to a channel server and an arena
 * server. CreateSocket binds the socket and starts an asynchronous receive loop. Each datagram
 * from a registered server endpoint is copied into a pooled request and queued under a lock. A
 * coroutine on the main thread drains that queue every frame except during level loading. Parsing
 * dispatches each request by its "t" type to ChannelManager or ArenaBattleManager, and the request
 * then goes back to the pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

public class UDPModule : MonoBehaviour
{
	/// <summary>
	/// Cached on first lookup and cleared in OnDestroy.
	/// </summary>
	static UDPModule s_instance;

	/// <summary>
	/// Reusable receive objects. The receive callback takes from this list and the main thread
	/// returns to it, so every access is locked.
	/// </summary>
	List<UDPRequestBasic> _requestPool = new List<UDPRequestBasic>();
	/// <summary>
	/// Filled by the receive callback and drained by PacketParsing, so both lock it.
	/// </summary>
	List<UDPRequestBasic> _requestList = new List<UDPRequestBasic>();
	/// <summary>
	/// Touched only on the main thread, so that dispatching can run without holding the queue lock.
	/// </summary>
	List<UDPRequestBasic> _requestTempList = new List<UDPRequestBasic>();

	Socket _socket;
	/// <summary>
	/// Reused by every receive. RecvComplete copies out of it before arming the next receive.
	/// </summary>
	byte[] _recvBuffer = new byte[1024];

	private EndPoint _localEP = null;
	private EndPoint _remoteEP = null;

	private EndPoint _channelServerEP = null;
	private EndPoint _arenaServerEP = null;

	private int _increaseRecvCount = 0;
	private int _pingMilliSeconds = 0;
	/// <summary>
	/// Time of the previous chat ping packet. A value of 0 means no ping has arrived yet.
	/// </summary>
	private long _pingPacketTicks = 0;

	/// <summary>
	/// Only the starting pool size; LeaveRequestPool allocates more when the pool is empty.
	/// </summary>
	public int _maxPoolSize = 10;

	public static UDPModule instance
	{
		get
		{
			if (null == s_instance)
			{
				s_instance = FindObjectOfType(typeof(UDPModule)) as UDPModule;
				if (null == s_instance)
					GameUtil.Log("UDPModule Fail to Get");
			}

			return s_instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);

		_channelServerEP = null;
		_arenaServerEP = null;
		for (int i = 0; i < _maxPoolSize; ++i)
			_requestPool.Add(new UDPRequestBasic());

		// The coroutine starts before any socket exists. Until then it finds an empty queue and
		// returns.
		StartCoroutine("ProcessParsing");
	}

	void OnDestroy()
	{
		Shutdown();
		this.StopAllCoroutines();
		s_instance = null;
	}

	/// <summary>
	/// Opens no connection; it only records the endpoint used for sending and for accepting
	/// replies. IPAddress.Parse throws on a malformed address.
	/// </summary>
	public void ConnectChannelServer(string _ip, int _port)
	{
		System.Net.IPAddress ip = System.Net.IPAddress.Parse(_ip);
		System.Net.IPEndPoint p = new System.Net.IPEndPoint(ip, _port);
		_channelServerEP = p;

		GameUtil.Log("UDPModule Connect ChannelServer - " + _ip + ":" + _port);
	}

	public void DisconnectChannelServer()
	{
		_channelServerEP = null;
		GameUtil.Log("UDPModule Disconnect ChannelServer");
	}

	public bool IsConnectChannelServer()
	{
		return (_channelServerEP == null ? false : true);
	}

	/// <summary>
	/// Like ConnectChannelServer, this only records the arena endpoint.
	/// </summary>
	public void ConnectArenaServer(string _ip, int _port)
	{
		System.Net.IPAddress ip = System.Net.IPAddress.Parse(_ip);
		System.Net.IPEndPoint p = new System.Net.IPEndPoint(ip, _port);
		_arenaServerEP = p;

		GameUtil.Log("UDPModule ConnectArenaServer - " + _ip + ":" + _port);
	}

	public void DisconnectArenaServer()
	{
		_arenaServerEP = null;
		GameUtil.Log("UDPModule DisconnectArenaServer");
	}

	public bool IsConnectArenaServer()
	{
		return (_arenaServerEP == null ? false : true);
	}

	public int GetPingTime()
	{
		return _pingMilliSeconds;
	}

	IEnumerator ProcessParsing()
	{
		while (true)
		{
			// While a level is changing, packets stay queued and are dispatched after the load
			// finishes.
			if (!LoadingManager.IsNotChangeLevel())
			{
				PacketParsing();
			}

			yield return null;
		}
	}

	void PacketParsing()
	{
		// A cheap early-out on most frames. Anything added after this check is picked up on the
		// next frame.
		if (_requestList.Count == 0)
			return;

		int i;

		// The batch is copied out under the lock so that the receive thread is never blocked while
		// the handlers run.
		lock (_requestList)
		{
			for (i = 0; i < _requestList.Count; ++i)
				_requestTempList.Add(_requestList[i]);

			_requestList.Clear();
		}

		for (i = 0; i < _requestTempList.Count; ++i)
		{
			Parsing(_requestTempList[i]);
			// Every request is returned to the pool even if Parsing dropped it. No handler can
			// keep it past this call.
			EnterRequestPool(_requestTempList[i]);
		}

		_requestTempList.Clear();
	}

	void Parsing(UDPRequestBasic _requestBasic)
	{
		JSONObject json = _requestBasic.GetBufferToJson();
		if (null == json)
			return;

		if (!json.HasField("t"))
			return;

		// Logs only every 30th parsed packet to keep the log small.
		if ((_increaseRecvCount += 1) % 30 == 0)
			GameUtil.Log("UDP Parsing : " + json.ToString());

		int requestType = int.Parse(GetJsonToString(json, "t"));
		switch ((UDPRequestJsonType)requestType)
		{
			case UDPRequestJsonType.URJT_ARENA_STATE:
				{
					if (ArenaBattleManager.instance)
					{
						if (IsConnectArenaServer())
							ArenaBattleManager.instance.Request(_requestBasic);
					}
				}
				break;
			case UDPRequestJsonType.URJT_CHAT_PING:
			case UDPRequestJsonType.URJT_CHAT:
			case UDPRequestJsonType.URJT_ALARM:
			case UDPRequestJsonType.URJT_RELAY:
			case UDPRequestJsonType.URJT_GUILD:
			case UDPRequestJsonType.URJT_CHANNEL_MOVE:
			case UDPRequestJsonType.URJT_PARTY_RAID_ADVERTISE:
				{
					if (requestType == (int)UDPRequestJsonType.URJT_CHAT_PING)
					{
						// Half the gap between the expected ping interval and the measured one.
						// Example: interval 5 s, packets 5040 ms apart gives |5000 - 5040| / 2 =
						// 20 ms. The first ping reports 0.
						_pingMilliSeconds = (_pingPacketTicks == 0 ? 0 : (int)(Mathf.Abs((float)ChatInfoData.Data._chatServerPingSeconds * 1000 - (DateTime.Now.Ticks - _pingPacketTicks) / (float)TimeSpan.TicksPerMillisecond) / 2f));
						_pingPacketTicks = DateTime.Now.Ticks;
					}

					if (ChannelManager.instance)
					{
						if (IsConnectChannelServer())
							ChannelManager.instance.Request(_requestBasic);
					}
				}
				break;
			case UDPRequestJsonType.URJT_ARENA_EMOTICON:
				{
					if (ArenaBattleManager.instance)
					{
						if (IsConnectArenaServer())
							ArenaBattleManager.instance.RecvEmoticon(_requestBasic);
					}
				}
				break;
			case UDPRequestJsonType.URJT_ARENA_OBSERVER:
				{
					if (ArenaBattleManager.instance)
					{
						if (IsConnectArenaServer())
							ArenaBattleManager.instance.RecvObserver(_requestBasic);
					}
				}
				break;
		}
	}

	public string GetJsonToString(JSONObject _json, string _field)
	{
		// Numbers are read as int. Other values are stringified with their quotes stripped, so
		// both 3 and "3" give "3".
		if(_json[_field].type == JSONObject.Type.NUMBER)
		{
			int value = 0;
			_json.GetField(ref value, _field);
			return value.ToString();
		}
			
		return _json[_field].ToString().Replace("\"", string.Empty);
	}

	public void Shutdown()
	{
		if (_socket != null)
		{
			_socket.Close();
			_socket = null;
		}
	}

	public bool IsLiveSocket()
	{
		return (_socket == null ? false : true);
	}

	/// <summary>
	/// The old socket is closed first. Binding to IPAddress.Any with port 0 lets the OS pick a
	/// local port. On any failure the socket is closed again, and IsLiveSocket reports false.
	/// </summary>
	public void CreateSocket()
	{
		Shutdown();

		try
		{
			_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			IPEndPoint ipep = new IPEndPoint(IPAddress.Any, 0);
			_localEP = ipep;
			IPEndPoint senderIpep = new IPEndPoint(IPAddress.None, 0);
			// Overwritten with the sender's address by each receive.
			_remoteEP = senderIpep;
			_socket.Bind(_localEP);

			GameUtil.Log("UDPModule CreateSocket");

			WaitForPacketRecv();
		}
		catch (Exception ex)
		{
			GameUtil.Log("UDPModule CreateSocket Exception : " + ex.Message);

			Shutdown();
		}
	}

	void EnterRequestPool(UDPRequestBasic _requestBasic)
	{
		lock(_requestPool)
			_requestPool.Add(_requestBasic);
	}

	/// <summary>
	/// Takes from the front of the pool, or allocates when the pool is empty. EnterRequestPool adds
	/// without a limit, so the pool can grow past _maxPoolSize.
	/// </summary>
	UDPRequestBasic LeaveRequestPool()
	{
		UDPRequestBasic requestBasic = null;
		lock (_requestPool)
		{
			if(_requestPool.Count > 0)
			{
				requestBasic = _requestPool[0];
				_requestPool.RemoveAt(0);
			}
		}

		if (requestBasic == null)
			return new UDPRequestBasic();

		return requestBasic;
	}

	// 패킷 수신 대기
	void WaitForPacketRecv()
	{
		if (_socket == null)
			return;

		try
		{
			// The callback runs on a thread-pool thread and re-arms this call itself, which keeps
			// the loop going until the socket is closed.
			_socket.BeginReceiveFrom(_recvBuffer, 0, _recvBuffer.Length, SocketFlags.None, ref _remoteEP, RecvComplete, null);
		}
		catch (ObjectDisposedException)
		{

		}
		catch (Exception ex)
		{
			GameUtil.Log("UDPModule WaitForPacketRecv Exception : " + ex.Message);
			Shutdown();
		}
	}

	// 리시브 완료처리
	void RecvComplete(IAsyncResult _ar)
	{
		if (_socket == null)
			return;

		try
		{
			int recvSize = _socket.EndReceiveFrom(_ar, ref _remoteEP);
			// Datagrams from any endpoint other than the registered servers are dropped, but the
			// loop still continues.
			if (recvSize > 0 && IsServerEndPoint(_remoteEP))
			{
				UDPRequestBasic requestBasic = LeaveRequestPool();
				requestBasic.CopyBuffer(_recvBuffer, recvSize);

				lock (_requestList)
					_requestList.Add(requestBasic);
			}

			WaitForPacketRecv();
		}
		catch (ObjectDisposedException)
		{
			// Re-arming here returns at once when Shutdown has already nulled the socket.
			WaitForPacketRecv();
		}
		catch (Exception ex)
		{
			GameUtil.Log("UDPModule RecvComplete Exception : " + ex.Message);
			Shutdown();
		}
	}

	private bool IsServerEndPoint(EndPoint _ep)
	{
		// The fields are copied to locals so that a concurrent Disconnect cannot null them between
		// the check and Equals.
		EndPoint channelEP = _channelServerEP;
		EndPoint arenaEP = _arenaServerEP;
		return (channelEP != null && channelEP.Equals(_ep)) || (arenaEP != null && arenaEP.Equals(_ep));
	}

	public void SendToChannelServer(UDPSendBasic _sendBasic)
	{
		if (_socket == null)
			return;

		if (!IsConnectChannelServer())
			return;

		try
		{
			// Silently does nothing when there is no socket or no channel endpoint. Any send error
			// closes the socket.
			_socket.BeginSendTo(_sendBasic.GetBytes(), 0, _sendBasic.GetBytes().Length, SocketFlags.None, _channelServerEP, SendComplete, null);
		}
		catch (Exception ex)
		{
			GameUtil.Log("UDPModule SendToChatServer Exception : " + ex.Message);
			Shutdown();
		}
	}

	public void SendToArenaServer(UDPSendBasic _sendBasic)
	{
		if (_socket == null)
			return;

		if (!IsConnectArenaServer())
			return;

		try
		{
			// Same as SendToChannelServer, but sent to the arena endpoint.
			_socket.BeginSendTo(_sendBasic.GetBytes(), 0, _sendBasic.GetBytes().Length, SocketFlags.None, _arenaServerEP, SendComplete, null);
		}
		catch (Exception ex)
		{
			GameUtil.Log("UDPModule SendToArenaServer Exception : " + ex.Message);
			Shutdown();
		}
	}

	// 센드 완료처리
	void SendComplete(IAsyncResult _ar)
	{
		if (_socket == null)
			return;

		try
		{
			_socket.EndSendTo(_ar);
		}
		catch (ObjectDisposedException)
		{

		}
		catch (Exception ex)
		{
			GameUtil.Log("UDPModule SendComplete Exception : " + ex.Message);
			Shutdown();
		}
	}
}
