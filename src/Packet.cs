/*
 * Builds and reads one message in a fixed 1024-byte buffer. The 16-byte header holds the id at
 * offset 0, the size at 4, the checksum at 8 and the state at 12. The writing constructors set the
 * cursor at 16, each PushData appends at the cursor, and ToByte writes the cursor into the size
 * field. The byte-array constructor copies a received message and resets the cursor to 16 for
 * sequential Pop calls. The Pop calls must follow the same order and types the sender pushed.
 */
using System;
using System.Text;
using UnityEngine;

using PacketUtil;

public class Packet
{
    #region MEMBER_VARIABLE
    private const int BYTE_SIZE = 1;
    private const int BOOL_SIZE = 1;

    private const int SHORT_SIZE = 2;
    private const int INT_SIZE = 4;
    private const int INT64_SIZE = 8;
    private const int UINT_SIZE = 4;
    private const int FLOAT_SIZE = 4;

    /// <summary>
    /// In a written packet this is also the total length; in a read packet it is the next offset to
    /// read.
    /// </summary>
    private uint m_currentPos;                          // 현재 버퍼 위치

    private uint m_reliableIndex = 0;                   // UDP Reliable  데이터 고유 번호 (UDP Reliable 전송을 위함)
    private byte[] m_buffer = new byte[1024];           // 패킷 데이터 버퍼(상수값으로 버퍼 할당)
    #endregion

    #region CONSTRUCTOR
    /// <summary>
    /// 생성자 Packet                       - 일반 패킷 구조의 생성자
    /// </summary>
    /// <param name="_id">해당 데이터의 id   </param>
    public Packet(PacketProtocol _id)
    {
        // Payload starts after the 16-byte header; the size field is only filled in later by
        // ToByte.
        m_currentPos = 16;                                              // 헤더 다음 할당 위치로 설정

        Buffer.BlockCopy(BitConverter.GetBytes((UInt32)_id), 0, m_buffer, 0, UINT_SIZE);
    }
    /// <summary>
    /// 생성자 Packet                       - UDP Reliable 생성자
    /// </summary>
    /// <param name="_id">해당 데이터의 id   </param>
    /// <param name="_index">해당 데이터의 고유 번호 </param>
    public Packet(PacketProtocol _id, UInt32 _index, UInt32 _rIndex)
    {
        m_currentPos = 16;                                              // 헤더 다음 할당 위치로 설정

        Buffer.BlockCopy(BitConverter.GetBytes((UInt32)_id), 0, m_buffer, 0, UINT_SIZE);

        // A reliable packet's payload begins with two uints, so the cursor is already 24 when the
        // constructor returns.
        PushData(_index);                                               // 패킷 생성 인덱스 입력

        PushData(_rIndex);                                              // 신뢰성있는 패킷 생성 인덱스 입력
        m_reliableIndex = _rIndex;
    }

    /// <summary>
    /// 생성자 Packet                       - PacketParse 에서 데이터를 수신 받을 때 호출
    /// </summary>
    /// <param name="_buffer">buffer       </param>
    public Packet(byte[] _buffer)
    {
        // An oversized input is only logged; the buffer stays zeroed and the cursor stays at 0.
        if(_buffer.Length > 1024)
        {
            GameUtil.Log("Packet Size Overflow!!!!");
        }
        else
        {
            Buffer.BlockCopy(_buffer, 0, m_buffer, 0, _buffer.Length);
            m_currentPos = 16;
        }
    }
    #endregion

    #region CALLER
    public UInt32 GetReliableIndex()
    {
        return m_reliableIndex;
    }

    /// <summary>
    /// Writes the current length into the header on every call and returns the internal array
    /// itself. Encrypting the returned array therefore changes this packet.
    /// </summary>
    public byte[] ToByte()
    {
        SetSize(m_currentPos);
        return m_buffer;
    }

    /// <summary>
    /// Does not write the size field; callers that need it in the header must call ToByte first.
    /// </summary>
    public int ToByteSize()
    {
        return (int)m_currentPos;
    }

    // HEADER
    public void SetID(PacketProtocol _id)
    {
        Buffer.BlockCopy(BitConverter.GetBytes((uint)_id), 0, m_buffer, 0, UINT_SIZE);
    }

    public PacketProtocol GetID()
    {
        return (PacketProtocol)BitConverter.ToUInt32(m_buffer, 0);
    }

    public void SetSize(UInt32 _size)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_size), 0, m_buffer, 4, UINT_SIZE);
    }

    public UInt32 GetSize()
    {
        return BitConverter.ToUInt32(m_buffer, 4);
    }

    public void SetCkSum(UInt32 _ckSum)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_ckSum), 0, m_buffer, 8, UINT_SIZE);
    }

    public UInt32 GetCkSum()
    {
        return BitConverter.ToUInt32(m_buffer, 8);
    }

    public void SetState(int _state)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_state), 0, m_buffer, 12, INT_SIZE);
    }

    public int GetState()
    {
        return BitConverter.ToInt32(m_buffer, 12);
    }
    #endregion

    #region PUSHDATA
    public void PushData(bool _arg)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_arg), 0, m_buffer, (int)m_currentPos, BOOL_SIZE);
        m_currentPos += BOOL_SIZE;
    }

    /// <summary>
    /// Widens the value to a short and copies only the first byte of its encoding.
    /// </summary>
    public void PushData(byte _arg)
    {
        Buffer.BlockCopy(BitConverter.GetBytes((short)_arg), 0, m_buffer, (int)m_currentPos, BYTE_SIZE);
        m_currentPos += BYTE_SIZE;
    }

    public void PushData(short _arg)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_arg), 0, m_buffer, (int)m_currentPos, SHORT_SIZE);
        m_currentPos += SHORT_SIZE;
    }

    public void PushData(int _arg)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_arg), 0, m_buffer, (int)m_currentPos, INT_SIZE);
        m_currentPos += INT_SIZE;
    }

    public void PushData(uint _arg)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_arg), 0, m_buffer, (int)m_currentPos, UINT_SIZE);
        m_currentPos += UINT_SIZE;
    }

    public void PushData(Int64 _arg)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_arg), 0, m_buffer, (int)m_currentPos, INT64_SIZE);
        m_currentPos += INT64_SIZE;
    }

    public void PushData(float _arg)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(_arg), 0, m_buffer, (int)m_currentPos, FLOAT_SIZE);
        m_currentPos += FLOAT_SIZE;
    }

    /// <summary>
    /// Writes a short byte count and then the UTF-16 bytes. For example, "AB" gives a count of 4
    /// followed by 4 bytes, so the cursor moves 6.
    /// </summary>
    public void PushData(string _arg)
    {
        var unicodeEncoding = new UnicodeEncoding();
        int byteLen = unicodeEncoding.GetBytes(_arg).Length;

        PushData((short)byteLen);

        Buffer.BlockCopy(unicodeEncoding.GetBytes(_arg), 0, m_buffer, (int)m_currentPos, byteLen);
        m_currentPos += (uint)byteLen;
    }
    #endregion

    #region POPDATA
    public byte PopByte()
    {
        // Each Pop moves the cursor before checking it; the check only logs, and the read at the
        // old position still runs.
        int lenAddr = (int)m_currentPos;
        m_currentPos += BYTE_SIZE;

        if (m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopByte : " + GetID());
        }

        return (byte)BitConverter.ToChar(m_buffer, lenAddr);
    }

    public bool PopBool()
    {
        int lenAddr = (int)m_currentPos;
        m_currentPos += BOOL_SIZE;

        if (m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopBool : " + GetID());
        }

        return BitConverter.ToBoolean(m_buffer, lenAddr);
    }

    public short PopShort()
    {
        int lenAddr = (int)m_currentPos;
        m_currentPos += SHORT_SIZE;

        if(m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopShort : " + GetID());
        }

        return BitConverter.ToInt16(m_buffer, lenAddr);
    }

    public int PopInt()
    {
        int lenAddr = (int)m_currentPos;
        m_currentPos += INT_SIZE;

        if (m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopInt : " + GetID());
        }

        return BitConverter.ToInt32(m_buffer, lenAddr);
    }

    public Int64 PopInt64()
    {
        int lenAddr = (int)m_currentPos;
        m_currentPos += INT64_SIZE;

        if (m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopInt64 : " + GetID());
        }

        return BitConverter.ToInt64(m_buffer, lenAddr);
    }

    public uint PopUInt()
    {
        int lenAddr = (int)m_currentPos;
        m_currentPos += UINT_SIZE;

        if (m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopUInt : " + GetID());
        }

        return BitConverter.ToUInt32(m_buffer, lenAddr);
    }

    public float PopFloat()
    {
        int lenAddr = (int)m_currentPos;
        m_currentPos += FLOAT_SIZE;

        if (m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopFloat : " + GetID());
        }

        return BitConverter.ToSingle(m_buffer, lenAddr);
    }

    /// <summary>
    /// Reads the short byte count written by PushData(string), then decodes that many bytes as
    /// UTF-16. A count of 4 yields two characters.
    /// </summary>
    public string PopString()
    {
        short strLen = PopShort();
        int strAddr = (int)m_currentPos;
        m_currentPos += (uint)strLen;

        if (m_currentPos > m_buffer.Length)
        {
            GameUtil.Log("Packet Buffer Overflow PopString : " + GetID());
        }

        var unicodeEncoding = new UnicodeEncoding();
        return unicodeEncoding.GetString(m_buffer, strAddr, strLen);
    }

    #endregion
}
