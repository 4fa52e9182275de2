/*
 * A Unity component that runs a UDP client. Initialize opens a socket on any local port and starts
 * a chain of asynchronous receives. Each RecvComplete checks a datagram's header and checksum on
 * the socket's callback thread and queues a copy in a synchronized pool. Update, on the main
 * thread, drains that pool into PacketParseUDP and resends pending reliable packets. Any socket
 * error calls Shutdown, which clears m_connected. The ReConnectPorcess coroutine then calls
 * Initialize again within about a second. Reliable sends stay in m_ReliablePool until
 * ReliableComplete removes them by id or they pass the resend limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.Net;
using System.Net.Sockets;

using PacketUtil;

public class NetworkUDP : MonoBehaviour
{
    #region MEMBER_VARIABLE
    /// <summary>
    /// Asynchronous callbacks read this field from other threads, so each one checks it for null
    /// before use and Shutdown sets it to null after closing.
    /// </summary>
    private Socket m_Socket;                        // 소켓

    private EndPoint m_LocalEP;                     // 로컬 엔드포인트
    private EndPoint m_RemoteEP;                    // 리모트 엔드포인트
    private EndPoint m_ServerEP;                    // 서버 엔드포인트

    /// <summary>
    /// A single buffer serves every datagram, because RecvComplete posts the next receive only
    /// after it has copied the current one out.
    /// </summary>
    private byte[] m_RecvBuffer = new byte[1024];   // 데이터 수신 버퍼

    /// <summary>
    /// Holds reliable packets that wait for an acknowledgement; ReliableSending resends them and
    /// ReliableComplete removes them.
    /// </summary>
    private ArrayList m_ReliablePool;               // 신뢰성 있는 데이터 패킷 풀
    /// <summary>
    /// RecvComplete adds to this pool from the callback thread and PacketParsing empties it in
    /// Update; both sides lock SyncRoot.
    /// </summary>
    private ArrayList m_PacketPoolSync;             // 수신한 패킷 풀

    private PacketParseUDP m_PacketParse;           // 패킷 파싱 루틴

    private string m_IP;                            // 서버 IP
    private int m_Port;                             // 서버 포트
    /// <summary>
    /// Set true only after Bind succeeds and false by Shutdown; ReConnectPorcess polls it to decide
    /// when to reconnect.
    /// </summary>
    private bool m_connected = false;               // 서버의 연결 확인
    private PacketCryption m_Cryption = new PacketCryption();   // 패킷 암/복호 루틴
    #endregion

    private void Awake()                    // Awake 처리 루틴
    {
        m_ReliablePool = new ArrayList();
        // The explicit locks on SyncRoot elsewhere still matter, because the wrapper guards single
        // calls only, not the loop-then-Clear sequence.
        m_PacketPoolSync = ArrayList.Synchronized(new ArrayList());

        m_PacketParse = GameUtil.GetSafeComponent<PacketParseUDP>(this.gameObject);
    }

    /// <summary>
    /// Closing the socket first means callbacks still pending find it null or disposed and stop
    /// without rescheduling work.
    /// </summary>
    private void OnDestroy()                // OnDestroy 처리 루틴
    {
        // 네트워크 연결을 끊는다.
        Shutdown();

        // 전체 루틴(코루틴)을 중단한다.
        StopAllCoroutines();
    }

    /// <summary>
    /// Parsing runs before resending, so an acknowledgement that arrives this frame can clear its
    /// pool entry before a resend happens.
    /// </summary>
    private void Update()                   // Update 처리 루틴
    {
        // 소켓에서 받은 데이터를 파싱한다.
        PacketParsing();

        // Reliable 적인 데이터 처리한다.
        ReliableSending();
    }

    /// <summary>
    /// Initialize stops this coroutine by name and starts it again, so only one loop is left even
    /// when this loop itself makes the call.
    /// </summary>
    IEnumerator ReConnectPorcess()          // 서버와의 연결 상태 확인
    {
        while(true)
        {
            // m_connected는 Bind할 때 true, 소켓을 닫을 때 false --> 서버와 연결 끊검을 반복
            if(!m_connected)
            {
                // 연결이 끊어졌다면 다시 재 연결을 시도한다.
                Initialize(m_IP, m_Port);
            }

            // 1초마다 호출(코루틴이기 때문에 Thread.Sleep()은 사용할 수 없다)
            yield return new WaitForSeconds(1.0f);
        }
    }

    #region PACKET
    private void PacketParsing()            // 수신 받은 패킷 처리
    {
        if (m_PacketPoolSync == null)
        {
            GameUtil.Log("NetworkUDP::PacketParsing PacketPoolSync == null");
            return;
        }

        // The lock is held through parsing and Clear, so a packet that arrives meanwhile waits for
        // the lock rather than being cleared unparsed.
        lock (m_PacketPoolSync.SyncRoot)
        {
            for (int i = 0, iMax = m_PacketPoolSync.Count; i < iMax; ++i)
            {
                if (m_PacketParse)
                {
                    PacketPoolData packetPool = (PacketPoolData)m_PacketPoolSync[i];

                    // 패킷을 Parsing()한다.
                    m_PacketParse.Parsing(packetPool.m_MagicID, packetPool.m_Data, packetPool.m_RemoteIP, packetPool.m_RemotePort);
                }
            }

            m_PacketPoolSync.Clear();
        }
    }
    #endregion

    #region NETWORK
    public void Shutdown()          // 소켓 연결 해제
    {
        if (m_Socket != null)
        {
            m_Socket.Close();
            m_Socket = null;
        }

        m_connected = false;
    }

    /// <summary>
    /// Called again for each reconnect, it resets the socket and endpoints from scratch, and it
    /// always restarts the reconnect loop, even on failure.
    /// </summary>
    public void Initialize(string _ip, int _port)       // 소켓 초기화
    {
        StopCoroutine("ReConnectPorcess");
        Shutdown();

        m_IP = _ip;
        m_Port = _port;

        try
        {
            // UDP Socket
            m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // A malformed IP throws here. The catch below closes the socket and leaves m_connected
            // false, so the coroutine retries every second.
            IPAddress serverAddr = IPAddress.Parse(m_IP);
            IPEndPoint endPoint = new IPEndPoint(serverAddr, m_Port);
            m_ServerEP = endPoint;

            // Port 0 lets the operating system pick any free local port.
            IPEndPoint myEndPoint = new IPEndPoint(IPAddress.Any, 0);
            m_LocalEP = myEndPoint;

            // BeginReceiveFrom needs a ref endpoint; EndReceiveFrom replaces this value with the
            // sender's address in RecvComplete.
            IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.None, m_Port);
            m_RemoteEP = remoteEndPoint;
            
            m_Socket.Bind(m_LocalEP);

            // 이 UDP 소켓으로부터 모든 IP Address로부터 온 메시지를 수신할 수 있게 함.

            m_connected = true;

            GameUtil.Log("NetworkUDP Initialize");

            // Starts the receive chain, which keeps going because each RecvComplete posts the next
            // receive.
            WaitForPacketRecv();
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP Initialize Exception : " + e.Message);
            Shutdown();
        }

        // Runs after the try as well as the catch, so a failed setup still gets retried.
        StartCoroutine("ReConnectPorcess");
    }
    #endregion

    #region RELIABLE_UDP
    /// <summary>
    /// Drops every pending reliable packet without sending it again.
    /// </summary>
    public void InitReliableData() {
        if (m_ReliablePool != null)
        {
            m_ReliablePool.Clear();
        }
    }

    /// <summary>
    /// The checksum is computed on the plaintext payload before it is encrypted in place, because
    /// the receiver decrypts first and then recomputes the digest. ToByte also writes the current
    /// length into the size field before the digest is taken.
    /// </summary>
    public void PrepareSendMsg(Packet _rkPacket)        // 일반 패킷 전송 함수
    {
        // 체크섬과 암호화 루틴
        _rkPacket.SetCkSum(m_Cryption.PacketMakeDigest(_rkPacket.ToByte(), _rkPacket.ToByteSize()));
        m_Cryption.PacketEncrypt(_rkPacket.ToByte(), _rkPacket.ToByteSize());
    }

    /// <summary>
    /// Sends asynchronously to the endpoint stored by Initialize; any failure to start the send
    /// closes the socket and leaves reconnection to the coroutine.
    /// </summary>
    public void SendToServer(Packet _rkPacket)          // 일반 패킷을 생성하여 전송
    {
        if (m_Socket == null)   return;

        try
        {
            PrepareSendMsg(_rkPacket);
            m_Socket.BeginSendTo(_rkPacket.ToByte(), 0, _rkPacket.ToByteSize(), SocketFlags.None, m_ServerEP, new AsyncCallback(SendComplete), null);
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP SendToServer Exception : " + e.Message);
            Shutdown();
        }
    }

    /// <summary>
    /// Parses the target address on every call, so a bad address string fails through the catch and
    /// closes the socket.
    /// </summary>
    public void SendToEndPoint(Packet _rkPacket, string _IP, int _Port)
    {
        if (m_Socket == null)   return;

        try
        {
            PrepareSendMsg(_rkPacket);
                
            IPAddress serverAddr = IPAddress.Parse(_IP);
            IPEndPoint endPoint = new IPEndPoint(serverAddr, _Port);

            m_Socket.BeginSendTo(_rkPacket.ToByte(), 0, _rkPacket.ToByteSize(), SocketFlags.None, endPoint, new AsyncCallback(SendComplete), null);
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP SendToEndPoint Exception : " + e.Message);
            Shutdown();
        }
    }

    /// <summary>
    /// Runs on a callback thread. A disposed socket is expected after Shutdown and is ignored; any
    /// other error closes the socket.
    /// </summary>
    private void SendComplete(IAsyncResult _ar)
    {
        if (m_Socket == null)
            return;

        try
        {
            m_Socket.EndSendTo(_ar);
        }
        catch (ObjectDisposedException)
        {
            // Socket이 닫힐 때 발생하는 예외여서 에러로 처리하지 않음.
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP SendComplete Exception : " + e.Message);
            Shutdown();
        }
    }

    /// <summary>
    /// Returns false only when there is no socket or the receive could not be started for a reason
    /// other than disposal.
    /// </summary>
    private bool WaitForPacketRecv()                    // 패킷이 도착하면 수신 및 수신완료 루틴 호출
    {
        if (m_Socket == null)   return false;

        try
        {
            m_Socket.BeginReceiveFrom(m_RecvBuffer, 0, m_RecvBuffer.Length, SocketFlags.None, ref m_RemoteEP, new AsyncCallback(RecvComplete), null);
        }
        catch (ObjectDisposedException)
        {
            // Socket이 닫힐 때 발생하는 예외여서 에러로 처리하지 않음.
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP WaitForPacketRecv Exception : " + e.Message);
            Shutdown();
            return false;
        }

        return true;
    }
    #endregion

    #region PROTECTION
    /// <summary>
    /// Also decrypts the buffer in place through IsCheckSum, so callers see plaintext afterwards.
    /// </summary>
    public bool IsCheckNS(PacketHeader _ph, byte[] _Buffer)     // 수신 받은 패킷 체크섬 & 해독 처리
    {
        if (!m_Cryption.IsCheckSum(_ph, _Buffer))                    // 패킷의 체크섬 확인 (via MD5 & XOR)
        {
            GameUtil.Log("NetworkUDP Recv CheckSum ERROR!!");
            return false;
        }

        return true;
    }
    #endregion

    #region PACKET_RECEIVE
    private void RecvComplete(IAsyncResult _ar)         // 수신 완료 후 처리 루틴
    {
        if (m_Socket == null)
            return;

        try
        {
            // EndReceiveFrom overwrites m_RemoteEP with the sender of this datagram.
            int len = m_Socket.EndReceiveFrom(_ar, ref m_RemoteEP);

            if (len > 0)
            {
                IPEndPoint remoteEndPoint = (IPEndPoint)m_RemoteEP;
                // Reads the 16-byte header from the start of the buffer; at 1024 bytes the buffer
                // always holds at least one header.
                PacketHeader ph = PacketHeader.RawDeserializeEx(m_RecvBuffer, typeof(PacketHeader)) as PacketHeader;

                // A datagram is queued only if its declared size fits in the bytes received and
                // its checksum matches. The checksum step also decrypts the payload in place, so
                // the queued copy is plaintext.
                if (ph != null && ph.m_Size <= (uint)len && IsCheckNS(ph, m_RecvBuffer))
                {
                    PacketPoolData packetPoolData = new PacketPoolData();
                    packetPoolData.m_MagicID = ph.m_ID;
                    packetPoolData.m_RemoteIP = remoteEndPoint.Address.ToString();
                    packetPoolData.m_RemotePort = remoteEndPoint.Port;

                    packetPoolData.m_Data = new byte[ph.m_Size];
                    packetPoolData.m_DataSize = (int)ph.m_Size;
                    // Copies only the declared m_Size bytes; any extra bytes in the datagram are
                    // dropped.
                    System.Buffer.BlockCopy(m_RecvBuffer, 0, packetPoolData.m_Data, 0, (int)ph.m_Size);

                    lock (m_PacketPoolSync.SyncRoot)
                    {
                        m_PacketPoolSync.Add(packetPoolData);
                    }
                }
            }

            // 패킷이 도착하면 또 다시 수신& 수신 계속.
            WaitForPacketRecv();
        }
        catch (ObjectDisposedException)
        {
            // Re-posting after disposal stops at once, because WaitForPacketRecv returns when the
            // socket has been set to null.
            WaitForPacketRecv();
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP RecvComplete Exception : " + e.Message);
            Shutdown();
        }
    }
    #endregion

    #region RELIABLE_SEND
    /// <summary>
    /// Called every frame. It adds the frame time to each entry's timer and resends the first entry
    /// whose timer has passed 100 ms.
    /// </summary>
    private void ReliableSending() {
        if (m_ReliablePool == null)
        {
            GameUtil.Log("NetworkUDP::ReliableSending m_ReliablePool == null");
            return;
        }

        for (int i = 0, iMax = m_ReliablePool.Count; i < iMax; ++i)
        {
            var packetPool = (PacketPoolData)m_ReliablePool[i];
            packetPool.m_ReliableTimer += Time.deltaTime;

            // The timer is in seconds, so this tests for more than 100 ms. At about 60 frames per
            // second (0.0167 s each), it trips on the seventh frame.
            if (packetPool.m_ReliableTimer * 1000.0f > 100.0f)
            {
                SendToReliableProcess(packetPool.m_Data, packetPool.m_DataSize, packetPool.m_RemoteIP, packetPool.m_RemotePort);

                packetPool.m_ReliableTimer = 0.0f;
                ++packetPool.m_ReliableCount;

                // The count is raised before this test, so an entry is dropped during its 21st
                // resend, after 21 resends in total.
                if (packetPool.m_ReliableCount > 20)
                {
                    m_ReliablePool.Remove(packetPool);
                    GameUtil.Log("NetworkUDP::ReliableSending Reliable Count Over");
                }
                // Stopping here limits each frame to one resend. It also keeps the loop from
                // indexing past the end after a Remove, because iMax was cached.
                break;
            }
        }
    }

    /// <summary>
    /// Removes only the first pending entry whose id matches _index; an unknown id changes nothing.
    /// </summary>
    public void ReliableComplete(uint _index) {
        if (m_ReliablePool == null)
        {
            GameUtil.Log("NetworkUDP::ReliableComplete m_ReliablePool == null");
            return;
        }

        for (int i = 0, iMax = m_ReliablePool.Count; i < iMax; ++i)
        {
            PacketPoolData packetPool = (PacketPoolData)m_ReliablePool[i];

            if (packetPool.m_MagicID == _index)
            {
                m_ReliablePool.Remove(packetPool);
                break;
            }
        }
    }

    /// <summary>
    /// Stores the caller's array itself, not a copy, so resends carry whatever bytes that array
    /// holds at resend time.
    /// </summary>
    private void ReliablePacketInsert(uint _index, byte[] _serialize, int _size, string _ip, int _port) {
        if (m_ReliablePool == null)
        {
            GameUtil.Log("NetworkUDP::ReliablePacketInsert m_ReliablePool == null");
            return;
        }

        // 신뢰성이 있는 데이터 패킷 처리(고유 패킷 ID, 패킷 데이터, 패킷 데이터 길이, 패킷 IP, 패킷 포트)
        var packetPoolData = new PacketPoolData();
        packetPoolData.m_MagicID = _index;
        packetPoolData.m_RemoteIP = _ip;
        packetPoolData.m_RemotePort = _port;

        packetPoolData.m_Data = _serialize;
        packetPoolData.m_DataSize = _size;

        m_ReliablePool.Add(packetPoolData);
    }

    public void ReliableSendToServer(Packet _rkPacket, uint _index)
    {
        if (m_Socket == null)   return;

        try
        {
            PrepareSendMsg(_rkPacket);
            // The first send happens here only when nothing else is pending. Otherwise the packet
            // is only queued and goes out first from ReliableSending once its timer passes 100 ms.
            // The queued bytes are the packet's own buffer, already encrypted. They are sent to
            // m_IP and m_Port.
            if (m_ReliablePool.Count == 0)
            {
                // Send to Data Buffer
                m_Socket.BeginSendTo(_rkPacket.ToByte(), 0, _rkPacket.ToByteSize(), SocketFlags.None, m_ServerEP, new AsyncCallback(SendComplete), null);
            }

            // Insert to Reliable Pool
            ReliablePacketInsert(_index, _rkPacket.ToByte(), _rkPacket.ToByteSize(), m_IP, m_Port);
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP ReliableSendToServer Exception : " + e.Message);
            Shutdown();
        }
    }

    /// <summary>
    /// Resends already prepared bytes as they are, without a new checksum or a second encryption.
    /// </summary>
    private void SendToReliableProcess(byte[] _serialize, int _size, string _IP, int _Port)
    {
        if (m_Socket == null)   return;

        try
        {
            IPAddress serverAddr = IPAddress.Parse(_IP);
            IPEndPoint endPoint = new IPEndPoint(serverAddr, _Port);

            m_Socket.BeginSendTo(_serialize, 0, _size, SocketFlags.None, endPoint, new AsyncCallback(SendComplete), null);
        }
        catch (Exception e)
        {
            GameUtil.Log("NetworkUDP SendToEndPointReliable Exception : " + e.Message);
            Shutdown();
        }
    }
    #endregion
}
