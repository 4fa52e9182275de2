/*
 * Loops a UISprite's alpha in real time, unaffected by timeScale. FadeIn raises alpha on a sine
 * curve and FadeOut lowers it on a cosine curve, each over 0.2 seconds, so a full cycle takes
 * about 0.4 seconds. Each enable sets alpha to 1 and restarts at FadeIn, whose first frame drops
 * alpha near 0, and disabling stops the loop.
 */
using System.Collections;
using UnityEngine;

public class nguiSpriteFlickerRealTime : MonoBehaviour
{
    public UISprite _spriteFlicker;
    public float _fadeInSec;
    public float _fadeOutSec;

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnEnable()
    {
        _spriteFlicker.alpha = 1.0f;
        StopAllCoroutines();
        StartCoroutine("FadeIn");
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator FadeIn()
    {
        float _time = 0.0f;
        float _prevTime = Time.realtimeSinceStartup;
        float _alphaTime = 0.2f;
        float _sin = 0.0f;

        while (_time < _alphaTime)
        {
            // Elapsed time is summed from realtimeSinceStartup deltas, and the last frame can pass
            // 0.2 s, so alpha may stop slightly short of 1; for example, at 0.21 s sine gives
            // about 0.997.
            _time += (Time.realtimeSinceStartup - _prevTime);
            _prevTime = Time.realtimeSinceStartup;
            _sin = Mathf.Sin((_time / _alphaTime) * (Mathf.PI / 2));
            _spriteFlicker.alpha = _sin;
            yield return null;
        }

        StartCoroutine("FadeOut");
    }

    private IEnumerator FadeOut()
    {
        float _time = 0.0f;
        float _prevTime = Time.realtimeSinceStartup;
        float _alphaTime = 0.2f;
        float _cos = 0.0f;

        while (_time < _alphaTime)
        {
            _time += (Time.realtimeSinceStartup - _prevTime);
            _prevTime = Time.realtimeSinceStartup;
            _cos = Mathf.Cos((_time / _alphaTime) * (Mathf.PI / 2));
            _spriteFlicker.alpha = _cos;
            yield return null;
        }

        StartCoroutine("FadeIn");
    }
}
