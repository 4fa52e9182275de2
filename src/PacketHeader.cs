/*
 * Mirrors the 16-byte header that Packet writes: id, size, checksum and state, each 4 bytes in
 * that order. Pack = 1 keeps the fields in that order with no padding. The static helpers copy
 * between this layout and raw bytes through pinned memory and the marshaller.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketHeader {
    #region HEADER_DEFINE
    public UInt32 m_ID;             // 패킷 고유 ID
    public UInt32 m_Size;           // 패킷 크기
    public UInt32 m_CheckSum;       // 패킷 무결성 암호
    public int m_State;             // 패킷 상태(클라이언트 & 서버)
    #endregion

    public PacketHeader()
    {
        m_ID = 0;
        // Marshal.SizeOf gives 16 here, the size of a header with no payload.
        m_Size = (UInt32)Marshal.SizeOf(this);
        m_CheckSum = 0;
        m_State = 0;
    }

    #region HEADER_SERIALIZE
    public static byte[] RawSerializeEx(object anything)                // Serialize
    {
        int rawSize = Marshal.SizeOf(anything);
        byte[] rawDatas = new byte[rawSize];
        // Pinning keeps the array from moving while the marshaller writes to its address.
        GCHandle handle = GCHandle.Alloc(rawDatas, GCHandleType.Pinned);
        IntPtr buffer = handle.AddrOfPinnedObject();
        Marshal.StructureToPtr(anything, buffer, false);
        handle.Free();

        return rawDatas;
    }

    public static object RawDeserializeEx(byte[] rawdatas, Type anytype)
    {
        int rawsize = Marshal.SizeOf(anytype);

        // Returns null instead of reading past a buffer shorter than the type.
        if (rawsize > rawdatas.Length)
            return null;

        GCHandle handle = GCHandle.Alloc(rawdatas, GCHandleType.Pinned);
        IntPtr buffer = handle.AddrOfPinnedObject();
        object retobj = Marshal.PtrToStructure(buffer, anytype);
        handle.Free();

        return retobj;
    }
    #endregion
}
