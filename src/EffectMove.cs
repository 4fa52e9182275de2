/*
 * Moves a transform from its starting local position by an offset over time after a delay,
 * replaying from the start on each enable. The start is captured on first enable, and again on
 * each enable when the parent is named "BattleGridChar(Clone)".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectMove : MonoBehaviour
{ 
    public float _startSeconds;
    public float _movingSeconds;
    public Vector3 _targetPos;
    public EffectTimeType _effectTimeType;

    private Vector3 _startPos;
    private Transform _transform;

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        if (_transform == null)
        {
            // Depth is zeroed once, so the move stays in the start position's z plane.
            _targetPos.z = 0;

            _transform = transform;
            _startPos = _transform.localPosition;
        }

        if (_transform.parent != null)
        {
            if(_transform.parent.name == "BattleGridChar(Clone)")
            {
                _startPos = _transform.localPosition;
            }
        }

        StopAllCoroutines();
        StartCoroutine("MoveProcess");
    }

    IEnumerator MoveProcess()
    {
        _transform.localPosition = _startPos;
        yield return new WaitForSeconds(_startSeconds);

        Vector3 _newTarget = _targetPos;
        // Any positive y rotation mirrors the x offset, so a flipped object moves the other way.
        if (_transform.localRotation.eulerAngles.y > 0)
        {
            _newTarget.x = -_newTarget.x;
            _newTarget = _startPos + _newTarget;
        }
        else
        {
            _newTarget = _startPos + _newTarget;
        }

        float _currentTime = 0;

        while (true)
        {            
            _currentTime += Time.deltaTime;

            if (_currentTime > _movingSeconds)
            {
                break;
            }

            float _rate = 0;

            switch(_effectTimeType)
            {
                case EffectTimeType.ETT_NORMAL: _rate = _currentTime / _movingSeconds; break;
                case EffectTimeType.ETT_SIN: _rate = Mathf.Sin( (_currentTime / _movingSeconds) * (Mathf.PI / 2)); break;
                case EffectTimeType.ETT_COS: _rate = 1 - Mathf.Cos((_currentTime / _movingSeconds) * (Mathf.PI / 2)); break;
            }

            // Equals start + (target − start) × rate: start (10,0,0) with offset (100,50,0)
            // mirrored by a y rotation gives target (−90,50,0), and NORMAL at half time places it
            // at (−40,25,0).
            _transform.localPosition = _startPos - (_startPos - _newTarget) * _rate;

            yield return null;
        }
    }
}
