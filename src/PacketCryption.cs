/*
 * Scrambles and checks the payload, which is every byte from offset 16 on, and leaves the 16-byte
 * header readable. Encryption inverts each byte and rotates it left by 3 bits. Decryption rotates
 * right by 3 and inverts again. The checksum is the MD5 of the payload folded to 32 bits by XOR.
 * IsCheckSum decrypts in place and then compares digests, so it must run only once per received
 * buffer.
 */
using System;
using System.Security.Cryptography;


using UnityEngine;

/***** 암복호화 루틴 *****/
public class PacketCryption
{
    /*************************** 암호화 ****************************/
    public void PacketEncrypt(byte[] _src, int _len)
    {
        byte a, b;

        for (int i = 16; i < _len; i++)
        {
            a = _src[i];
            a ^= 0xFF;
            // Saves the top three bits before the shift discards them. For example, 0x01 becomes
            // 0xFE after inversion, the saved bits are 7, and the result is 0xF0 | 7 = 0xF7.
            b = (byte)((a & 0xE0) >> 5);
            a <<= 3;
            a |= b;
            _src[i] = a;
        }
    }
    /***************************************************************/

    /************************** 복호화 *****************************/
    public void PacketDecrypt(byte[] _src, int _len)
    {
        byte a, b;

        for (int i = 16; i < _len; i++)
        {
            a = _src[i];
            // Undoes the rotation: 0xF7 gives 0xE0 from its low bits and 0x1E from the shift,
            // which makes 0xFE and then 0x01 after inversion.
            b = (byte)((a & 0x07) << 5);
            a >>= 3;
            a |= b;
            a ^= 0xFF;
            _src[i] = a;
        }
    }
    /***************************************************************/

    /************************** 체크섬 *****************************/
    public uint PacketMakeDigest(byte[] _src, int _len)
    {
        uint ck_sum = 0;
        int dataLen = _len - 16;

        // A packet with only a header gets a checksum of 0.
        if (dataLen <= 0)
        {
            return ck_sum;
        }

        var md5 = MD5.Create();
        byte[] bDigest = md5.ComputeHash(_src, 16, dataLen);

        int iMD = 16;
        if (bDigest.Length >= iMD) // MD5 해시코드를 크기는 16byte
        {
            uint[] iDigest = new uint[4];

            Buffer.BlockCopy(bDigest, 0, iDigest, 0, iMD);
            // XORs the four 32-bit words of the 16-byte MD5 digest into a single value.
            ck_sum = iDigest[0] ^ iDigest[1] ^ iDigest[2] ^ iDigest[3];
        }

        return ck_sum;
    }

    public bool IsCheckSum(PacketHeader _ph, byte[] _src)
    {
        if (_ph == null || _src == null || _ph.m_Size > (uint)_src.Length)
        {
            return false;
        }

        // Decrypts before any digest is taken, so the buffer holds plaintext after this call
        // whatever the result.
        PacketDecrypt(_src, (int)_ph.m_Size);

        int reqDataLen = (int)_ph.m_Size - 16;

        if (reqDataLen <= 0)
        {
            return true;
        }

        if (_ph.m_CheckSum != PacketMakeDigest(_src, (int)_ph.m_Size))
        {
            return false;
        }

        return true;
    }
    /**************************************************************/
}
