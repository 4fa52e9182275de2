/*
 * Holds the receive handlers. For both TCP and UDP, Parsing only logs the id of each packet it
 * gets.
 */
using UnityEngine;

using PacketUtil;

/***** TCP Packet 처리 루틴 *****/
public class PacketParseTCP : MonoBehaviour
{
    public void Parsing(uint _id, byte[] _buffer)
    {
        GameUtil.Log(_id + " <<< TCP Packet");
    }
}

/***** UDP Packet 처리 루틴 *****/
public class PacketParseUDP : MonoBehaviour
{
    float _duration = 0;

    /// <summary>
    /// Adds each frame's time to _duration; SendPing sets it back to 0.
    /// </summary>
    void Update()
    {
        _duration += Time.deltaTime;
        UpdateServerTime();
    }

    private void SendPing()
    {
        _duration = 0;
    }

    private void UpdateServerTime()
    {
    }

    public void Parsing(uint _id, byte[] _buffer, string _ip, int _port)
    {
        GameUtil.Log(_id + " <<< UDP Packet");
    }
}
