/*
 * BufferPool is a shared pool of 2048-byte arrays, and NetworkTCP is an asynchronous TCP client.
 * Connect, send and receive complete on socket callbacks. Each receive appends to RecvIO, whole
 * packets are split off by the size in their header, checked by NetworkSecurity, copied, and
 * queued in a synchronized list. Update on the main thread drains that list into PacketParseTCP.
 * Sends append to SendIO under a lock, with at most one BeginSend started at a time, and
 * SendComplete starts the next send while data remains. Any socket exception logs and shuts down.
 */
using System;
using UnityEngine;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;

//-------------------------------------------------------------------------------------------------
// Recv I/O Buffer
//-------------------------------------------------------------------------------------------------
public class BufferPool
{
	protected BufferPool()
	{
		m_FreeBuffers = new System.Collections.Queue( INITIAL_POOL_SIZE );
		for( int i = 0; i < INITIAL_POOL_SIZE; ++i )
		{
			m_FreeBuffers.Enqueue( new byte[BUFFER_SIZE] );
		}
	}

	public static BufferPool Instance
	{
		get
		{
			return m_Instance;
		}
	}

	/// <summary>
	/// Returns a pooled array only when the queue holds more than size arrays. Otherwise it
	/// allocates a new one. Either way the array is BUFFER_SIZE long, so size never changes the
	/// length.
	/// </summary>
	public byte[] Checkout( uint size )
	{
		if( m_FreeBuffers.Count > 0 )
		{
			lock( m_FreeBuffers )
			{
				if( m_FreeBuffers.Count > size )
				{
					return ( (byte[])m_FreeBuffers.Dequeue() );
				}
			}
		}
		return new byte[BUFFER_SIZE];
	}

	/// <summary>
	/// Any array can be checked in, including newly allocated ones, so the queue can grow past its
	/// initial count.
	/// </summary>
	public void Checkin( byte[] buffer )
	{
		lock( m_FreeBuffers )
		{
			m_FreeBuffers.Enqueue( buffer );
		}
	}

	private const int   INITIAL_POOL_SIZE = 1024;
	private const int   BUFFER_SIZE = 2048;
	private static BufferPool m_Instance = new BufferPool();
	private System.Collections.Queue m_FreeBuffers;
}

//-------------------------------------------------------------------------------------------------
// Network
//-------------------------------------------------------------------------------------------------
public class NetworkTCP : MonoBehaviour
{
	private Socket m_Socket   = null;
	private PacketParseTCP m_PacketParse = null;

	private SendIO m_SendIO = new SendIO();
	private RecvIO m_RecvIO = new RecvIO();
	private NetworkSecurity m_NS = new NetworkSecurity();

	/// <summary>
	/// Receive callbacks add to this list and Update drains it, and both sides lock SyncRoot.
	/// </summary>
	private ArrayList m_PacketPoolSync = ArrayList.Synchronized( new ArrayList() );

	private string m_ServerIP = null;
	private int m_ServerPort = 0;

	private bool m_connected = false;

	//---------------------------------------------------------------------------------------------
	// Unity
	//---------------------------------------------------------------------------------------------
	void Awake()
	{
		m_PacketParse = GameUtil.GetSafeComponent< PacketParseTCP >( gameObject );
	}

	void OnDestroy()
	{
		Shutdown();
	}

	void Update()
	{
		if( m_PacketPoolSync == null )
		{
			GameUtil.Log( "NetworkTCP::Update PacketPoolSync == null");
		}
		else
		{
			lock( m_PacketPoolSync.SyncRoot )
			{
				// Parses packets in arrival order, then clears the list under the same lock, so no
				// packet is added between parsing and clearing.
				for( int i = 0, max = m_PacketPoolSync.Count;  i < max;  i++ )
				{
					if( m_PacketParse )
					{
						PacketPoolData	rkPacket = (PacketPoolData)m_PacketPoolSync[i];					
						m_PacketParse.Parsing( rkPacket.m_MagicID, rkPacket.m_Data );
					}
				}
				m_PacketPoolSync.Clear();
			}
		}	
	}

	//---------------------------------------------------------------------------------------------
	// Socket Control
	//---------------------------------------------------------------------------------------------
	public void Shutdown()
	{
		// Returns early when no connection was ever made, so a socket that is still connecting is
		// not closed here.
		if( m_connected == false )
			return;

		if( m_Socket != null )
		{
			if( m_Socket.Connected )
				m_Socket.Close();

			m_Socket = null;
		}

		m_connected = false;
	}

	public void Initialize( string _iip, int _port )
	{
		Shutdown();

		m_ServerIP   = _iip;
		m_ServerPort = _port;

		try
		{
			m_Socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
			// BeginConnect returns at once, and ConnectCallBack finishes the setup on a callback.
			m_Socket.BeginConnect( m_ServerIP, m_ServerPort, new AsyncCallback( ConnectCallBack ), m_Socket );
		}
		catch( Exception e )
		{
			GameUtil.Log( "NetworkTCP Initialize Exception : " + e.Message );

			Shutdown();
			// A failure to start connecting shuts down and loads level 1 directly.
			LoadingManager.LoadLevelDirect( 1, string.Empty );
		}
	}

	//--------------------------------------------------------------------------------------------
	//
	//--------------------------------------------------------------------------------------------
	private void ConnectCallBack( IAsyncResult _ar )
	{
		try
		{
			m_Socket = (Socket)_ar.AsyncState;
			m_Socket.EndConnect( _ar );

			if( m_Socket.Connected )
			{
				m_connected = true;

				// The security state, seeded with the socket handle, and both buffers are reset
				// before the first receive is posted.
				m_NS.Initialize( m_Socket.Handle.ToInt32() );
				m_SendIO.Initialize();
				m_RecvIO.Initialize();
				GameUtil.Log( "NetworkTCP Connect Socket" );

				WaitForPacketRecv();
			}
			else
			{
				GameUtil.Log( "NetworkTCP Connect Failed" );
			}
			
		}
		catch( Exception e )
		{
			GameUtil.Log( "NetworkTCP ConnectCallBack Exception : " + e.Message );
			Shutdown();
		}
	}

	//--------------------------------------------------------------------------------------------
	// TCP Send
	//--------------------------------------------------------------------------------------------
	public bool SendMessage( Packet _rkPacket )
	{
		if( m_Socket == null )
			return false;

		// The packet is prepared before its bytes are copied, outside the send lock.
		m_NS.PrepareSendMsg( _rkPacket );
		lock( m_SendIO )
		{
			m_SendIO.Write( _rkPacket.ToByte(), _rkPacket.ToByteSize() );
			// If a send is already under way, this returns false, but the bytes stay in SendIO and
			// SendComplete sends them.
			return WaitForPacketSend();
		}
	}

	private bool WaitForPacketSend()
	{
		if( m_Socket == null )
			return false;

		if( m_SendIO.IsUsing() )
			return false;

		try
		{		
			m_SendIO.Using( true );
			m_Socket.BeginSend( m_SendIO.GetBuffer(), 0, m_SendIO.GetBufferSize(), SocketFlags.None, new AsyncCallback( SendComplete ), null );
		}
		catch( Exception e )
		{ 
			GameUtil.Log( "NetworkTCP WaitForPacketSend Exception : " + e.Message );
			Shutdown();
			return false;
		}
		return true;
	}

	private void SendComplete( IAsyncResult _ar )
	{
		Socket socket = m_Socket;
		if( socket == null )
			return;
		
		// Uses the same lock as SendMessage, so appending bytes and completing a send never
		// interleave.
		lock( m_SendIO )
		{
			try
			{
				int bytesRead = socket.EndSend( _ar );
				// Complete is given the number of bytes actually sent. If written data remains,
				// the next send starts at once.
				m_SendIO.Complete( bytesRead );
				m_SendIO.Using( false );

				if( m_SendIO.IsWritten() )
					WaitForPacketSend();
			}
			catch( Exception e )
			{
				m_SendIO.Using( false );
				GameUtil.Log( "NetworkTCP SendComplete Exception : " + e.Message );
				Shutdown();
			}
		}
	}

	//--------------------------------------------------------------------------------------------
	// TCP Recv
	//--------------------------------------------------------------------------------------------
	private bool WaitForPacketRecv()
	{
		if( m_Socket == null )
			return false;

		try
		{
			m_Socket.BeginReceive( m_RecvIO.GetBuffer(), 0, m_RecvIO.GetBufferSize(), SocketFlags.None, new AsyncCallback( ReceiveComplete ), null );
		}
		catch( Exception e )
		{
			GameUtil.Log( "NetworkTCP WaitForPacketRecv Exception : " + e.Message );
			Shutdown();
			return false;
		}
		return true;
	}

	private void ReceiveComplete( IAsyncResult _ar )
	{
		if( m_Socket == null )
			return;

		try
		{
			int bytesRead = m_Socket.EndReceive( _ar );
			// A read of zero or fewer bytes is treated as the server closing the connection.
			if( bytesRead <= 0 )
			{
				GameUtil.Log( "NetworkTCP ReceiveComplete Len == " + bytesRead + " Server Disconnect" );
				Shutdown();
				return;
			}

			m_RecvIO.Dispatch( bytesRead );
			
			// Takes out every whole packet in the buffer. A partial packet leaves the loop to wait
			// for more bytes.
			while( m_RecvIO.IsDispatch() )
			{
				PacketHeader rkHeader = PacketHeader.RawDeserializeEx( m_RecvIO.GetTransBuffer(), typeof( PacketHeader ) ) as PacketHeader;
				// A null header, or a size smaller than the header itself, closes the connection.
				if( rkHeader == null || rkHeader.m_Size < System.Runtime.InteropServices.Marshal.SizeOf( typeof( PacketHeader ) ) )
				{
					GameUtil.Log( "NetworkTCP ReceiveComplete Invalid Packet Size" );
					Shutdown();
					return;
				}

				// For example, a header of size 100 with 60 bytes received breaks out of the loop.
				// After 40 more bytes arrive, the packet is copied and shifted out.
				if( m_RecvIO.GetBytesTransferred() >= rkHeader.m_Size )
				{
					// A packet that fails the check is dropped but still shifted past.
					if( m_NS.IsCheckNS( rkHeader, m_RecvIO.GetTransBuffer() ) )
					{
						PacketPoolData rkPacket = new PacketPoolData();
						rkPacket.m_MagicID  = rkHeader.m_ID;
						rkPacket.m_Data     = new byte[rkHeader.m_Size];
						rkPacket.m_DataSize = (int)rkHeader.m_Size;
					
						System.Buffer.BlockCopy( m_RecvIO.GetTransBuffer(), 0, rkPacket.m_Data, 0, (int)rkHeader.m_Size );
						lock( m_PacketPoolSync.SyncRoot )
						{
							m_PacketPoolSync.Add( rkPacket );
						}
					}
				
					m_RecvIO.Shift( (int)rkHeader.m_Size );
				}
				else
				{
					break;
				}
			}

			// The next receive is posted only after the buffer has been processed.
			WaitForPacketRecv();
		}
		catch( Exception e )
		{
			GameUtil.Log( "NetworkTCP ReceiveComplete Exception : " + e.Message );
			Shutdown();
		}
	}
}
