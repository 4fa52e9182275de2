using System;
using UnityEngine;

using PacketUtil;

public class SendIO
{
    private const int BUFFER_SIZE = 1024;

    private byte[] m_Buffer = new byte[BUFFER_SIZE];    // 송신 버퍼
    private int m_CurrentPos;                           // 현재 패킷 사이즈
    private bool m_Using;                               // 송신 버퍼 사용 확인

    // Method
    public void Initialize()                    // 초기화 루틴
    {
        m_Using = false;
        m_CurrentPos = 0;

        GameUtil.Log("SendIO Initialize()");
    }

    // Get
    public byte[] GetBuffer()                   // 송신 버퍼를 반환
    {
        return m_Buffer;
    }

    public int GetBufferSize()                  // 송신 버퍼 사이즈 반환
    {
        return m_CurrentPos;
    }

    public int GetRemaindSize()                 // 현재 남은 송신 버퍼 크기 반환
    {
        return m_Buffer.Length - m_CurrentPos;
    }

    // Write & Read
    public bool IsWritten()                     // 송신 버퍼의 처리할 패킷 존재 확인
    {
        if (m_CurrentPos > 0)
            return true;
        return false;
    }

    public void Using(bool _b)                  // 송신 버퍼의 사용 여부 플래그 설정
    {
        m_Using = _b;
    }

    public bool IsUsing()                       // 송신 버퍼가 사용 중인지 확인
    {
        return m_Using;
    }

    public void Write(byte[] _Buf, int _len)    // 송신 버퍼에 패킷 데이터 쓰기
    {
        // 패킷 사이즈를 넘어서면 버퍼 재설정
        if(_len > GetRemaindSize())
        {
            Array.Resize(ref m_Buffer, m_CurrentPos + Math.Max(_len, BUFFER_SIZE));
        }

        Buffer.BlockCopy(_Buf, 0, m_Buffer, m_CurrentPos, _len);
        m_CurrentPos += _len;
    }

    public void Complete(int _len)              // 송신 버퍼에서 전송한 패킷 만큼 제외하고 땡기기
    {
        m_CurrentPos -= _len;

        if (m_CurrentPos < 0)
        {
            GameUtil.Log("SendIO Compelte Error : " + m_CurrentPos);
            m_CurrentPos = 0;
        }

        Buffer.BlockCopy(m_Buffer, _len, m_Buffer, 0, m_CurrentPos);
    }
}
