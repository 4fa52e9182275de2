/*
 * Holds one received packet or one pending reliable send.
 */
using System;
using UnityEngine;

public class PacketPoolData {
    public UInt32 m_MagicID;

    public byte[] m_Data;
    public int m_DataSize;

    public string m_RemoteIP;
    public int m_RemotePort;

    /// <summary>
    /// Seconds since the last send and resends so far, used only by the reliable resend loop.
    /// </summary>
    public float m_ReliableTimer;
    public int m_ReliableCount;

    public PacketPoolData()
    {
        m_DataSize = 0;
        m_ReliableTimer = 0.0f;
        m_ReliableCount = 0;
    }
}
