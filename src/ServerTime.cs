/*
 * Every frame it sends SetText to this object's components with a value formatted to three
 * decimals, for example "ServerTime:0.000 ".
 */
using UnityEngine;
using System.Collections;

public class ServerTime : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("Process");
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator Process()
    {
        while (true)
        {
            float _serverTime = 0;

            gameObject.SendMessage("SetText", string.Format("ServerTime:{0:#0.000} ", _serverTime));

            yield return null;
        }
    }
}
