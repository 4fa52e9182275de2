/*
 * Two MonoBehaviour wrappers over the TCP and UDP transports, each found lazily with
 * FindObjectOfType and cleared on destroy or quit. The TCP wrapper adds a NetworkTCP on demand and
 * reconnects to its configured server. The UDP wrapper forwards sends to NetworkUDP and holds the
 * reliable send and receive indices. After InitReliableData it runs two coroutines: one sends
 * pings, and a watchdog returns to level 1 once more than 90 ticks pass without
 * RecvCheckPingPacket resetting its counter.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Net.Sockets;

//-------------------------------------------------------------------------------------------------
// Network
//-------------------------------------------------------------------------------------------------
public class SeldarelSocketTCP : MonoBehaviour
{
	static private SeldarelSocketTCP s_instance = null;

	private NetworkTCP m_TCPSocket = null;

	public string m_ServerIP = "192.168.0.6";
	public int m_ServerPort = 20010;

	static public SeldarelSocketTCP instance
	{
		get
		{
			// Searched once and cached. If none is found, null is logged and returned, so callers
			// must check for it.
			if( null == s_instance )
			{
				s_instance = UnityEngine.Object.FindObjectOfType( typeof( SeldarelSocketTCP ) ) as SeldarelSocketTCP;
				if( null == s_instance )
					GameUtil.Log( "SeldarelSocketTCP Fail to Get" );
			}
			return s_instance;
		}
	}

	void OnDestroy()
	{
		StopAllCoroutines();
		s_instance = null;
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}

	public void CreateSocket()
	{
		if( m_TCPSocket == null )
			m_TCPSocket = GameUtil.GetSafeComponent< NetworkTCP >( gameObject );

		// Any existing connection is closed before connecting again with the configured IP and
		// port.
		m_TCPSocket.Shutdown();
		m_TCPSocket.Initialize( m_ServerIP, m_ServerPort );
	}

	public bool SendMessage( Packet _rkPacket )
	{
		if( m_TCPSocket == null )
			return false;

		return m_TCPSocket.SendMessage( _rkPacket );
	}

	public void Shutdown()
	{
		if( m_TCPSocket )
			m_TCPSocket.Shutdown();
	}
}

//-------------------------------------------------------------------------------------------------
// Network
//-------------------------------------------------------------------------------------------------
public class SeldarelSocketUDP : MonoBehaviour
{
	static private SeldarelSocketUDP s_instance = null;
	
	private NetworkUDP m_UDPSocket = null;

	/// <summary>
	/// The send index is incremented before each use. The receive index holds the last accepted
	/// value.
	/// </summary>
	private uint m_SendReliableIndex = 0;
	private uint m_RecvReliableIndex = 0;

	public string m_IP = "192.168.0.6";
	public int m_Port = 20900;

	private float m_PingSendTime = 1.0f;
	int _oneSecondsDelayCount = 0;

	static public SeldarelSocketUDP instance
	{
		get
		{
			if( null == s_instance )
			{
				s_instance = UnityEngine.Object.FindObjectOfType( typeof( SeldarelSocketUDP ) ) as SeldarelSocketUDP;
				if( null == s_instance )
					GameUtil.Log( "SeldarelSocketUDP Fail to Get" );
			}
			return s_instance;
		}
	}

	void Awake()
	{
		m_UDPSocket = GameUtil.GetSafeComponent< NetworkUDP >( gameObject );
	}

	void OnDestroy()
	{
		StopAllCoroutines();
		s_instance = null;
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}

	IEnumerator OneSecondProcess()
	{
		while( true )
		{
			yield return new WaitForSeconds( 1.0f * Time.timeScale );
			// While timeScale is 0 the tick is skipped, so the counter does not advance.
			if( Time.timeScale == 0 )
				continue;

			++_oneSecondsDelayCount;

			// 90초간 체크 체크 뱃지 처리 못한다.
			if( _oneSecondsDelayCount > 90 )
			{
				// If FindObject is missing, nothing happens and the check repeats on the next
				// tick. If it is found, a timed box shows and level 1 loads two scaled seconds
				// later.
				GameObject _objectFind = GameObject.Find( "FindObject" );
				if( _objectFind )
				{
					_objectFind.SendMessage( "SetMessageBox", new MessageBoxData( LocalTextData.GetLocalText( 1 ), null, MsgBoxType.MSG_TIMECLOSE, 2.0f * Time.timeScale, MsgCommandType.MCT_NONE ) );
					yield return new WaitForSeconds( 2.0f * Time.timeScale );

					LoadingManager.LoadLevelDirect( 1, string.Empty );
				}
			}
		}
	}

	IEnumerator PingProcess( float _seconds )
	{
		float _currentTime = 0.0f;
		while( true )
		{
			_currentTime += Time.deltaTime;
			if( _currentTime > _seconds * Time.timeScale )
			{
				_currentTime = 0.0f;

				// Pings go out only once a user index above 0 is set and the game is not paused.
				if( UserDataManager.UserData.GetUserIndex() > 0 && Time.timeScale != 0 )
				{
					gameObject.SendMessage( "SendPing" );
				}
			}
			yield return null;
		}
	}

	public void CreateSocket()
	{
		m_UDPSocket.Initialize( m_IP, m_Port );
	}

	public void InitReliableData( uint _send, uint _recv )
	{
		m_SendReliableIndex = _send;
		m_RecvReliableIndex = _recv;
		m_UDPSocket.InitReliableData();

		_oneSecondsDelayCount = 0;

		GameUtil.Log( "InitReliableData : " + _send + " : " + _recv );

		// 패킷 신뢰성 코루틴 시작
		StopAllCoroutines();
		StartCoroutine( "OneSecondProcess" );
		StartCoroutine( "PingProcess", m_PingSendTime );
	}

	public void SendToServer( Packet _rkPacket )
	{
		if( m_UDPSocket == null )
			return;

		m_UDPSocket.SendToServer( _rkPacket );
	}

	public void SendToEndPoint( Packet _rkPacket, string _IP, int _Port )
	{
		if( m_UDPSocket == null )
			return;

		m_UDPSocket.SendToEndPoint( _rkPacket, _IP, _Port );	
	}

	public void ReliableSendToServer( Packet _rkPacket, uint _index )
	{
		if( m_UDPSocket == null )
			return;

		m_UDPSocket.ReliableSendToServer( _rkPacket, _index );
	}

	public void ReliableComplete( uint _index )
	{
		if( m_UDPSocket == null )
			return;

		m_UDPSocket.ReliableComplete( _index );
	}

	public uint GetSendReliableIndex()
	{
		// Pre-increment: after InitReliableData(10, …), the first call returns 11.
		return ++m_SendReliableIndex;
	}

	public bool IsRecvReliableCheck( uint _id, uint _index )
	{
		// Only indices above the last accepted one pass. For example, if the last was 7, 7 is
		// rejected and 9 is accepted, after which 8 is rejected.
		if( _index <= m_RecvReliableIndex )
		{
			GameUtil.Log( "IsRecvReliableCheck : Already : " + _id + "/" + _index );
			return false;
		}

		m_RecvReliableIndex = _index;
		return true;
	}

	public void RecvCheckPingPacket()
	{
		// Resets the counter that OneSecondProcess counts up, which keeps the 90-tick watchdog
		// from firing.
		_oneSecondsDelayCount = 0;
	}
}
