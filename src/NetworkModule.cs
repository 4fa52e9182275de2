/*
 * Keeps this GameObject alive across scene loads and registers it with GameUtil.
 */
using PacketUtil;
using UnityEngine;

public class NetworkModule : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        GameUtil.AddDontDestroyObject(this.gameObject);
    }
}
