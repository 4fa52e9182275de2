/*
 * Drives a health gauge through messages. SetMaxHealth records the maximum and the resting
 * position, and SetLevel and SetCurrentHealth update the fill and the level/health label.
 * MovePosition and ChangePosition animate the gauge. _startPos is shared: MoveProcess bounces out
 * to a point and back to it, while ChangeProcess moves to a new spot and makes that the new
 * _startPos.
 */
using UnityEngine;
using System.Collections;

public class SimHealthGauge : MonoBehaviour
{
    public UISprite _spriteGauge;
    public UILabel _labelLevel;

    int _healthLevel;
    float _maxHealth;
    float _currentHealth;
    Vector3 _startPos;

    void OnDestory()
    {
        StopAllCoroutines();
    }

    void SetMaxHealth(float _max)
    {
        // Needs to run first: SetCurrentHealth divides by _maxHealth, and both move coroutines
        // ease from _startPos.
        _maxHealth = _max;
        _startPos = transform.localPosition;
    }

    void SetLevel(int _level)
    {
        _healthLevel = _level;
    }

    void SetCurrentHealth(float _current)
    {
        _currentHealth = _current;

        if (_spriteGauge)
        {
            // For example, 30 of 120 gives a fill of 0.25.
            _spriteGauge.fillAmount = _currentHealth / _maxHealth;
        }

        if(_labelLevel)
        {
            // "#.#" gives at most one decimal and drops it for whole numbers: 30.4 prints "30.4"
            // and 30 prints "30". A health of 0 prints as an empty string.
            _labelLevel.text = "Lv. " + _healthLevel.ToString() + " " + _currentHealth.ToString("#.#");
        }
    }

    void MovePosition(Vector3 _movePos)
    {
        // Unlike ChangePosition, this leaves running coroutines going.
        StartCoroutine("MoveProcess", _movePos);
    }

    IEnumerator MoveProcess(Vector3 _movePos)
    {
        float _sec = 0.2f;
        float _currentTime = 0.0f;
        Transform _transform = gameObject.transform;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _sec)
            {
                _transform.localPosition = _movePos;
                break;
            }

            // Uses a 1 − cos ease-in over 0.2 s in each direction. Halfway through, 1 − cos(π/4) ≈
            // 0.29 of the distance is covered.
            _transform.localPosition = _startPos - (_startPos - _movePos) * (1.0f - Mathf.Cos((_currentTime / _sec) * Mathf.PI / 2.0f));

            yield return null;
        }



        _currentTime = 0.0f;
        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _sec)
            {
                _transform.localPosition = _startPos;
                break;
            }

            _transform.localPosition = _movePos - (_movePos - _startPos) * (1.0f - Mathf.Cos((_currentTime / _sec) * Mathf.PI / 2.0f));

            yield return null;
        }
    }

    void ChangePosition(Vector3 _targetPos)
    {
        // Cancels a bounce or an earlier move. The new move starts from _startPos, not from
        // wherever the transform is now.
        StopAllCoroutines();
        StartCoroutine("ChangeProcess", _targetPos);
    }

    IEnumerator ChangeProcess(Vector3 _targetPos)
    {
        // The move begins one frame after the call.
        yield return null;

        float _sec = 0.2f;
        float _currentTime = 0.0f;
        Transform _transform = gameObject.transform;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _sec)
            {
                _transform.localPosition = _targetPos;
                break;
            }

            _transform.localPosition = _startPos - (_startPos - _targetPos) * (1.0f - Mathf.Cos((_currentTime / _sec) * Mathf.PI / 2.0f));

            yield return null;
        }

        // Later bounces return to this position.
        _startPos = _targetPos;
    }
}
