using System;
using UnityEngine;

using PacketUtil;

public class RecvIO
{
    private const int BUFFER_SIZE = 1024;

    // Member Variable
    private int m_BytesTransferred;                 // 1개의 패킷 크기

    private byte[] m_Buffer = new byte[BUFFER_SIZE];        // 수신 버퍼
    private byte[] m_TransBuffer = new byte[BUFFER_SIZE];   // 전송 버퍼

    // Method
    public void Initialize()                    // 초기화 루틴
    {
        m_BytesTransferred = 0;

        GameUtil.Log("RecvIO Initialize()");
    }

    // Get
    public byte[] GetBuffer()                   // 수신 버퍼를 반환
    {
        return m_Buffer;
    }

    public int GetBufferSize()                  // 수신 버퍼 사이즈 반환
    {
        return m_Buffer.Length;
    }

    public byte[] GetTransBuffer()              // 전송 버퍼를 반환
    {
        return m_TransBuffer;
    }

    public int GetBytesTransferred()            // 패킷의 사이즈를 반환
    {
        return m_BytesTransferred;
    }

    // Write & Read
    public void Dispatch(int _len)              // 수신 버퍼를 전송 버퍼로 옮김
    {
        if (m_BytesTransferred + _len > m_TransBuffer.Length)
            Array.Resize(ref m_TransBuffer, Math.Max(m_TransBuffer.Length * 2, m_BytesTransferred + _len));
        Buffer.BlockCopy(m_Buffer, 0, m_TransBuffer, m_BytesTransferred, _len);
        m_BytesTransferred += _len;
    }

    public bool IsDispatch()                    // 처리해야 할 패킷이 존재하는 지 체크
    {
        if (m_BytesTransferred >= 16)
            return true;
        return false;
    }

    public void Shift(int _len)                 // 처리가 완료된 패킷 만큼 전송 버퍼를 밀어냄
    {
        m_BytesTransferred -= _len;

        if (m_BytesTransferred < 0)
        {
            GameUtil.Log("RecvIO Shift Error : " + m_BytesTransferred);
            m_BytesTransferred = 0;
        }

        Buffer.BlockCopy(m_TransBuffer, _len, m_TransBuffer, 0, m_BytesTransferred);
    }
}
