/*
 * Slides blind panels on four sides between their scene positions and offset positions. Start
 * records each panel's local position as its "in" position, then moves every panel out by its
 * side's offset. BlindIn and BlindOut move between the two over half a second with a cosine ease
 * and finish by setting the exact end positions. Both start methods stop any running move first,
 * so the latest request wins. Start must run before either move, since the moves index the
 * recorded position lists.
 */
using UnityEngine;using System;
using System.Collections;
using System.Collections.Generic;

public class GameBlindManager : MonoBehaviour
{
    /// <summary>
    /// Each array index matches the same index in its side's recorded position list.
    /// </summary>
    public Transform[] _transformTopBlind;
    public Transform[] _transformBottomBlind;
    public Transform[] _transformLeftBlind;
    public Transform[] _transformRightBlind;
    /// <summary>
    /// Added to the recorded positions to get the out position; for example, recorded (0, 300, 0)
    /// plus offset (0, 200, 0) gives (0, 500, 0).
    /// </summary>
    public Vector3 _topStartPos;
    public Vector3 _bottomStartPos;
    public Vector3 _leftStartPos;
    public Vector3 _rightStartPos;

    private List<Vector3> _topBlindScenePos = new List<Vector3>();
    private List<Vector3> _bottomBlindScenePos = new List<Vector3>();
    private List<Vector3> _leftBlindScenePos = new List<Vector3>();
    private List<Vector3> _rightBlindScenePos = new List<Vector3>();

    /// <summary>
    /// Records the positions set in the scene before moving the panels out, so a later "in" always
    /// returns to them.
    /// </summary>
    private void Start()
    {
        int i = 0;
        int max = 0;

        i = 0;
        max = _transformTopBlind.Length;
        for (; i < max; ++i)
        {
            _topBlindScenePos.Add(_transformTopBlind[i].localPosition);
        }

        i = 0;
        max = _transformBottomBlind.Length;
        for (; i < max; ++i)
        {
            _bottomBlindScenePos.Add(_transformBottomBlind[i].localPosition);
        }

        i = 0;
        max = _transformLeftBlind.Length;
        for (; i < max; ++i)
        {
            _leftBlindScenePos.Add(_transformLeftBlind[i].localPosition);
        }

        i = 0;
        max = _transformRightBlind.Length;
        for (; i < max; ++i)
        {
            _rightBlindScenePos.Add(_transformRightBlind[i].localPosition);
        }

        SetOutPos();
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Sets each panel exactly on its recorded scene position.
    /// </summary>
    private void SetInPos()
    {
        int i = 0;
        int max = 0;

        i = 0;
        max = _transformTopBlind.Length;
        for (; i < max; ++i)
        {
            _transformTopBlind[i].localPosition = _topBlindScenePos[i];
        }

        i = 0;
        max = _transformBottomBlind.Length;
        for (; i < max; ++i)
        {
            _transformBottomBlind[i].localPosition = _bottomBlindScenePos[i];
        }

        i = 0;
        max = _transformLeftBlind.Length;
        for (; i < max; ++i)
        {
            _transformLeftBlind[i].localPosition = _leftBlindScenePos[i];
        }

        i = 0;
        max = _transformRightBlind.Length;
        for (; i < max; ++i)
        {
            _transformRightBlind[i].localPosition = _rightBlindScenePos[i];
        }
    }

    /// <summary>
    /// Sets each panel on its recorded position plus its side's offset.
    /// </summary>
    private void SetOutPos()
    {
        int i = 0;
        int max = 0;

        i = 0;
        max = _transformTopBlind.Length;
        for (; i < max; ++i)
        {
            _transformTopBlind[i].localPosition = _topBlindScenePos[i] + _topStartPos;
        }

        i = 0;
        max = _transformBottomBlind.Length;
        for (; i < max; ++i)
        {
            _transformBottomBlind[i].localPosition = _bottomBlindScenePos[i] + _bottomStartPos;
        }

        i = 0;
        max = _transformLeftBlind.Length;
        for (; i < max; ++i)
        {
            _transformLeftBlind[i].localPosition = _leftBlindScenePos[i] + _leftStartPos;
        }

        i = 0;
        max = _transformRightBlind.Length;
        for (; i < max; ++i)
        {
            _transformRightBlind[i].localPosition = _rightBlindScenePos[i] + _rightStartPos;
        }
    }

    /// <summary>
    /// Moves linearly from start to target by _rate: 0 gives start and 1 gives target; for example,
    /// start (0, 500), target (0, 300) and rate 0.5 give (0, 400).
    /// </summary>
    private void SetTransformPos(Transform _transform, Vector3 _startPos, Vector3 _targetPos, float _rate)
    {
        _transform.localPosition = _startPos - (_startPos - _targetPos) * _rate;
    }

    /// <summary>
    /// Stopping first keeps two moves from writing the same transforms in one frame.
    /// </summary>
    private void StartBlindIn()
    {
        StopAllCoroutines();
        StartCoroutine("BlindIn");
    }

    private void StartBlindOut()
    {
        StopAllCoroutines();
        StartCoroutine("BlindOut");
    }

    private IEnumerator BlindIn()
    {
        int i = 0;
        int max = 0;

        float _currentTime = 0.0f;
        float _moveSec = 0.5f;

        while (true)
        {
            _currentTime += Time.deltaTime;

            if (_currentTime >= _moveSec)
            {
                SetInPos();
                break;
            }

            // With rate = 1 − cos(t / 0.5 × 90°), t = 0.25 gives 1 − 0.707 ≈ 0.29, so the move
            // starts slowly and speeds up. At t ≥ 0.5 the loop sets the final positions and ends.
            float _inRate =  1.0f - Mathf.Cos((_currentTime / _moveSec) * 90 * Mathf.Deg2Rad);

            i = 0;
            max = _transformTopBlind.Length;
            for (; i < max; ++i)
            {
                SetTransformPos(_transformTopBlind[i], _topBlindScenePos[i] + _topStartPos, _topBlindScenePos[i], _inRate);
            }

            i = 0;
            max = _transformBottomBlind.Length;
            for (; i < max; ++i)
            {
                SetTransformPos(_transformBottomBlind[i], _bottomBlindScenePos[i] + _bottomStartPos, _bottomBlindScenePos[i], _inRate);
            }

            i = 0;
            max = _transformLeftBlind.Length;
            for (; i < max; ++i)
            {
                SetTransformPos(_transformLeftBlind[i], _leftBlindScenePos[i] + _leftStartPos, _leftBlindScenePos[i], _inRate);
            }

            i = 0;
            max = _transformRightBlind.Length;
            for (; i < max; ++i) 
            {
                SetTransformPos(_transformRightBlind[i], _rightBlindScenePos[i] + _rightStartPos, _rightBlindScenePos[i], _inRate);
            }

            yield return null;
        }
    }

    /// <summary>
    /// The same curve as BlindIn with start and target swapped, moving each panel from its scene
    /// position out by the offset.
    /// </summary>
    private IEnumerator BlindOut()
    {
        int i = 0;
        int max = 0;

        float _currentTime = 0.0f;
        float _moveSec = 0.5f;

        while (true)
        {
            _currentTime += Time.deltaTime;

            if (_currentTime >= _moveSec)
            {
                SetOutPos();
                break;
            }

            float _inRate = 1.0f - Mathf.Cos((_currentTime / _moveSec) * 90 * Mathf.Deg2Rad);

            i = 0;
            max = _transformTopBlind.Length;
            for (; i < max; ++i)
            {
                SetTransformPos(_transformTopBlind[i], _topBlindScenePos[i], _topBlindScenePos[i] + _topStartPos, _inRate);
            }

            i = 0;
            max = _transformBottomBlind.Length;
            for (; i < max; ++i)
            {
                SetTransformPos(_transformBottomBlind[i], _bottomBlindScenePos[i], _bottomBlindScenePos[i] + _bottomStartPos, _inRate);
            }

            i = 0;
            max = _transformLeftBlind.Length;
            for (; i < max; ++i)
            {
                SetTransformPos(_transformLeftBlind[i], _leftBlindScenePos[i], _leftBlindScenePos[i] + _leftStartPos, _inRate);
            }

            i = 0;
            max = _transformRightBlind.Length;
            for (; i < max; ++i)
            {
                SetTransformPos(_transformRightBlind[i], _rightBlindScenePos[i], _rightBlindScenePos[i] + _rightStartPos, _inRate);
            }

            yield return null;
        }
    }
}
