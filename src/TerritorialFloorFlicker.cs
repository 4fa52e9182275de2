using System.Collections;
using UnityEngine;

/// <summary>
/// Makes the sprite alpha rise 0 to 1 and fall back again on a quarter sine wave, each half taking
/// _duration seconds.
/// </summary>
public class TerritorialFloorFlicker : MonoBehaviour
{
    public float _duration;                 // 지속 시간
    public UISprite _targetSprite;          // 타겟

    // 활성화 되었을 때.
    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("FlickerProcess");
    }

    // 비활성화 되었을 때.
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    // 오르락 내리락.
    private IEnumerator FlickerProcess()
    {
        float _time = 0;
        float _alpha = 0;

        bool _reverse = false;

        while (true)
        {
            // A _duration of zero or less never enters this loop, so the outer loop waits a frame
            // on each pass instead.
            while (_time < _duration)
            {
                _time += Time.deltaTime;
                // For example, at half the duration the alpha is sin(pi/4), about 0.71, going up,
                // and 0.29 going down.
                _alpha = Mathf.Sin((_time / _duration) * (Mathf.PI / 2.0f));
                if (_reverse)
                    _alpha = 1 - _alpha;
                _targetSprite.alpha = _alpha;

                yield return 0;
            }

            _reverse = !_reverse;
            _time = 0;

            if (_duration <= 0)
                yield return 0;
        }
    }
}
