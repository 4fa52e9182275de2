/*
 * Each time the object is enabled, waits _moveSec seconds of scaled time and then passes this
 * transform once to GameUtil.ReverseZPosByTranform; disabling or destroying the object before then
 * cancels that call.
 */
using UnityEngine;
using System.Collections;

public class nguiWindowActiveBug : MonoBehaviour
{
    public float _moveSec = 0.35f;

    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("ProcessZPosMove");
    }

    private IEnumerator ProcessZPosMove()
    {
        yield return new WaitForSeconds(_moveSec);

        //! active,deactive시 -> NGUI bug -> 3d position track fail
        GameUtil.ReverseZPosByTranform(transform);
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
