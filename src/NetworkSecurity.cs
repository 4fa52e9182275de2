using System.Security.Cryptography;
using UnityEngine;

using PacketUtil;

/***** 상태 변환 루틴 *****/
public class FSM
{
    private int m_State;                        // 상태 값

    public FSM()
    {
        InitState();
    }

    public void InitState()                     // 상태 초기화
    {
        m_State = -1;
    }

    public bool IsFirst()                       // 상태가 초기 상태인지 확인
    {
        if (m_State == -1) return true;
        return false;
    }

    public int GetState()                       // 상태 반환
    {
        return m_State;
    }

    public void SetState(int _state)           // 상태 재설정
    {
        m_State = _state;
    }

    public void UpdateState()                  // 상태 변경
    {
        if (!IsFirst())
        {
            m_State = (~m_State + 5371) * 31;
            m_State ^= (m_State >> 16);
            if (m_State < 0)
            {
                // 반환 값으로 사용
                m_State = -m_State;
            }
        }
    }
}
#region SECURITY
public class NetworkSecurity
{
    #region MEMBER_VARIABLE
    private PacketState m_SendState = new PacketState();
    private PacketState m_RecvState = new PacketState();
    private PacketCryption m_Cryption = new PacketCryption();
    #endregion

    public NetworkSecurity()
    {
    }

    public void Initialize(int _state)     // 초기화 함수
    {
        // 패킷 상태를 초기화
        m_SendState.Initialize(_state);
        m_RecvState.Initialize();
        
        GameUtil.Log("NetworkSecurity Initialize()");
    }

    public void PrepareSendMsg(Packet _rkPacket)        // 패킷 생성 함수
    {
        // Heading & CheckSum & 암호화 처리
        _rkPacket.SetState(m_SendState.GetSendState());
        _rkPacket.SetCkSum(m_Cryption.PacketMakeDigest(_rkPacket.ToByte(), _rkPacket.ToByteSize()));
        m_Cryption.PacketEncrypt(_rkPacket.ToByte(), _rkPacket.ToByteSize());
    }

    public bool IsCheckNS(PacketHeader _ph, byte[] _Buffer)     // 패킷 Heading & CheckSum 체크 함수
    {
        // 상태 변환 처리
                    
        if (!m_RecvState.CheckState(_ph.m_State))
        {
            GameUtil.Log("NetworkSecurity Recv CheckState ERROR!!");
            return false;
        }

        if (!m_Cryption.IsCheckSum(_ph, _Buffer))                    // 패킷의 체크섬 확인 (via MD5 & XOR)
        {
            GameUtil.Log("NetworkSecurity Recv CheckSum ERROR!!");
            return false;
        }

        return true;
    }
}
#endregion
