/*
 * Slides this object between two local positions on an ease-in curve timed in real seconds. On
 * enable it jumps to _secondPosition and moves to _position, which SetPosition sets and which
 * starts at zero. DisableAction moves it back to _secondPosition and deactivates the object once
 * that move ends. _objectBlack is shown on enable and hidden on disable.
 */
using System.Collections;
using UnityEngine;

public class ObjectMoveAction : MonoBehaviour
{
    public GameObject _objectBlack;
    public float _moveSeconds;
    public Vector3 _secondPosition;

    private Vector3 _position = Vector3.zero;

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnEnable()
    {
        EnableAction();
    }

    private void OnDisable()
    {
        if (_objectBlack)
        {
            _objectBlack.SetActive(false);
        }
    }

    private void SetPosition(Vector3 _pos)
    {
        _position = _pos;
    }

    private void EnableAction()
    {
        if (_objectBlack)
        {
            _objectBlack.SetActive(true);
        }
        transform.localPosition = _secondPosition;

        StopAllCoroutines();
        StartCoroutine("MoveProcess", _position);
    }

    private void DisableAction()
    {
        transform.localPosition = _position;

        StopAllCoroutines();
        StartCoroutine("InActiveTimer");
        StartCoroutine("MoveProcess", _secondPosition);
    }

    private IEnumerator MoveProcess(Vector3 _targetPos)
    {
        float _currentTime = 0.0f;
        Transform _transform = transform;
        Vector3 _startPos = _transform.localPosition;

        while (true)
        {
            if (Time.timeScale > 0.0f)
            {
                // Dividing by timeScale makes the move last _moveSeconds of real time at any game
                // speed; while timeScale is 0 no time accumulates.
                _currentTime += Time.deltaTime / Time.timeScale;

                if (_currentTime >= _moveSeconds)
                {
                    _transform.localPosition = _targetPos;
                    break;
                }

                // The curve is 1 - cos, so at half time the object has covered about 29% of the
                // distance, and it lands exactly on the target at _moveSeconds.
                _transform.localPosition = (_startPos - (_startPos - _targetPos) * (1.0f - Mathf.Cos(_currentTime / _moveSeconds * (Mathf.PI / 2))));
            }

            yield return null;
        }
    }

    private IEnumerator InActiveTimer()
    {
        // WaitForSeconds counts scaled time, so multiplying by timeScale matches the real-time
        // move; for example, _moveSeconds 1 at timeScale 0.5 waits 0.5 scaled seconds, which is
        // one real second.
        yield return new WaitForSeconds(_moveSeconds * Time.timeScale);
        gameObject.SetActive(false);
    }
}
