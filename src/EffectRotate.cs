/*
 * Turns a transform around its local z axis from the rotation seen on first enable, after a delay
 * and eased by _effectTimeType; with _loop set, the whole delay-and-turn repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectRotate : MonoBehaviour
{
    public bool _loop;
    public float _rotateSpeed;
    public float _startSeconds;
    public float _rotateSeconds;
    public EffectTimeType _effectTimeType;

    private Vector3 _startRotate;
    private Transform _transform;

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        if (_transform == null)
        {
            _transform = transform;
            _startRotate = _transform.localRotation.eulerAngles;
        }

        // A zero duration starts nothing, which also avoids dividing by it in the coroutine.
        if (_rotateSeconds != 0)
        {
            StopAllCoroutines();
            StartCoroutine("RotateProcess");
        }
    }

    IEnumerator RotateProcess()
    {
        yield return new WaitForSeconds(_startSeconds);

        float _currentTime = 0;

        while (true)
        {
            _currentTime += Time.deltaTime;

            if (_currentTime > _rotateSeconds)
            {
                break;
            }

            float _timeRate = 0f;

            switch(_effectTimeType)
            {
                case EffectTimeType.ETT_NORMAL: _timeRate = _currentTime / _rotateSeconds; break;
                case EffectTimeType.ETT_SIN: _timeRate = Mathf.Sin( (_currentTime / _rotateSeconds) * (Mathf.PI / 2)); break;
                case EffectTimeType.ETT_COS: _timeRate = 1 - Mathf.Cos( (_currentTime / _rotateSeconds) * (Mathf.PI / 2) ); break;
            }

            // _rotateSpeed is the total angle added over _rotateSeconds, not a rate: 360 over 2
            // seconds with NORMAL reaches start + 180 at one second.
            _transform.localRotation = Quaternion.Euler(_startRotate.x, _startRotate.y, _startRotate.z + (_rotateSpeed * _timeRate));

            yield return null;
        }

        if (_loop)
        {
            // Each repeat begins again from _startRotate and waits _startSeconds first.
            StartCoroutine("RotateProcess");
        }
    }
}
