/*
 * Slides a team set-effect item into place each time SetEffectBasic delivers new data. If
 * _disableSeconds is positive it also hides the widget after that delay. Each new call cancels the
 * previous slide and timer before starting over, and disabling the object stops them as well.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameWidgetSetEffect : MonoBehaviour
{
    public GameObject _objectTeamSetItem;
    public Vector3 _startPosition;
    public float _sliceItemSeconds;
    public float _disableSeconds;

    void OnDisable ()
    {
        StopAllCoroutines();
    }

    void SetEffectBasic(GameEffectWidgetItem _effectBasic)
    {
        _objectTeamSetItem.SendMessage("SetEffectItem", _effectBasic);
        // Stopping first keeps an older slide or timer from finishing after the new data has
        // arrived.
        StopAllCoroutines();
        StartCoroutine("SliceItem", _objectTeamSetItem.transform);

        // A value of 0 or less keeps the widget shown.
        if (_disableSeconds > 0.0f)
        {
            StartCoroutine("DisableTimer");
        }
    }

    IEnumerator SliceItem(Transform _transform)
    {
        float _currentTime = 0.0f;
        _transform.localPosition = _startPosition;
        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _sliceItemSeconds)
            {
                _transform.localPosition = Vector3.zero;
                break;
            }

            // Sine ease-out from _startPosition to zero over _sliceItemSeconds. Halfway through,
            // sin(π/4) ≈ 0.71 of the distance is already covered. The last frame snaps to exactly
            // zero.
            _transform.localPosition = _startPosition - (_startPosition - Vector3.zero) * Mathf.Sin((_currentTime / _sliceItemSeconds) * Mathf.PI / 2.0f);
            yield return null;
        }
    }

    IEnumerator DisableTimer()
    {
        yield return new WaitForSeconds(_disableSeconds);
        gameObject.SetActive(false);
    }
}
