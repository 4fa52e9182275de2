/*
 * Keeps a set of objects hidden from wake, shows them _startSeconds after each enable and hides
 * them _endSeconds later, then optionally deactivates its own object. Disabling stops the timer
 * midway.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectTimer : MonoBehaviour
{
    public GameObject[] _objectEffect;
    public float _startSeconds;
    public float _endSeconds;
    public bool _ownerInActive = true;

    void Awake()
    {
        if(_objectEffect == null)
        {
            return;
        }

        for (int i = 0; i < _objectEffect.Length; ++i)
        {
            _objectEffect[i].SetActive(false);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        if (_objectEffect == null)
        {
            return;
        }

        StopAllCoroutines();
        StartCoroutine("TimerProcess");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator TimerProcess()
    {
        int i = 0;

        yield return new WaitForSeconds(_startSeconds);

        for (i = 0; i < _objectEffect.Length; ++i)
        {
            _objectEffect[i].SetActive(true);
        }

        // _endSeconds counts from when the objects appear: start 0.5 and end 1 show them from 0.5
        // s to 1.5 s after enable.
        yield return new WaitForSeconds(_endSeconds);

        for (i = 0; i < _objectEffect.Length; ++i)
        {
            _objectEffect[i].SetActive(false);
        }


        if(_ownerInActive)
        {
            // Once deactivated, the next activation runs the timer again through OnEnable.
            this.gameObject.SetActive(false);
        }
    }
}
