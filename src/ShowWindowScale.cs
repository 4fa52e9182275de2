/*
 * Each time the object is enabled, it is held at zero scale for 0.3 seconds and then grows from
 * 0.9 to full size over another 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class ShowWindowScale : MonoBehaviour
{
    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("ShowScaleEvent", transform);
    }

    void OnDisable()
    {
        // Disabling the object mid-animation leaves the scale where it stopped; the next enable
        // resets it to zero.
        StopAllCoroutines();
    }

    IEnumerator ShowScaleEvent(Transform _transform)
    {
        float _seconds = 0.3f;
        float _currentTime = 0.0f;

        Vector3 _startScale = new Vector3(0.9f, 0.9f, 0.9f);

        _transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(_seconds);

        while (true)
        {
            _currentTime += Time.deltaTime;

            if (_currentTime >= _seconds)
            {
                _transform.localScale = Vector3.one;
                break;
            }
            else
            {
                // Sine ease-out: at 0.15 seconds the factor is sin(π/4) ≈ 0.707, so the scale is
                // about 0.971.
                float _scale = Mathf.Sin((_currentTime / _seconds) * (Mathf.PI / 2));
                _transform.localScale = _startScale + (Vector3.one - _startScale) * _scale;
            }

            yield return null;
        }
    }
}
