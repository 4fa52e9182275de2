/*
 * Turns on every object in _objectActive when ActiveObject runs, then turns them all off after
 * _activeSec seconds of scaled time; disabling the component stops the pending turn-off.
 */
using System.Collections;
using UnityEngine;

public class ObjectActiveTimer : MonoBehaviour
{
    public GameObject[] _objectActive;
    public float _activeSec;

    private void OnDestory()
    {
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void ActiveObject()
    {
        if (_objectActive == null)
        {
            return;
        }

        for (int i = 0; i < _objectActive.Length; ++i)
        {
            _objectActive[i].SetActive(true);
        }
        // A second call before the delay ends starts another timer and does not cancel the first.
        StartCoroutine("DisableActive");
    }

    private IEnumerator DisableActive()
    {
        yield return new WaitForSeconds(_activeSec);

        for (int i = 0; i < _objectActive.Length; ++i)
        {
            _objectActive[i].SetActive(false);
        }
    }
}
