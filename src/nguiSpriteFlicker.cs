/*
 * Loops a UISprite's alpha from 1 down to 0 over _fadeInSec and back up to 1 over _fadeOutSec,
 * using scaled frame time. Each enable restarts from full alpha, and the loop starts by itself
 * when _playAutomatically is set. OnPlay starts the loop, and OnStop or disabling the object stops
 * it at the current alpha.
 */
using System.Collections;
using UnityEngine;

public class nguiSpriteFlicker : MonoBehaviour
{
    public UISprite _spriteFlicker;
    public float _fadeInSec;
    public float _fadeOutSec;
    public bool _playAutomatically = true;

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnEnable()
    {
        _spriteFlicker.alpha = 1.0f;
        if (_playAutomatically)
        {
            OnPlay();
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnPlay()
    {
        StopAllCoroutines();
        StartCoroutine("FadeIn");
    }

    private void OnStop()
    {
        StopAllCoroutines();
    }

    private IEnumerator FadeIn()
    {
        while (_spriteFlicker.alpha != 0.0f)
        {
            // FadeIn lowers alpha. MoveTowards lands exactly on 0, which the != test relies on to
            // end the loop; for example, _fadeInSec 0.5 at 60 fps steps about 0.033 per frame.
            float _delta = Time.deltaTime * (1.0f / _fadeInSec);
            _spriteFlicker.alpha = Mathf.MoveTowards(_spriteFlicker.alpha, 0.0f, _delta);
            yield return null;
        }

        StartCoroutine("FadeOut");
    }

    private IEnumerator FadeOut()
    {
        while (_spriteFlicker.alpha != 1.0f)
        {
            // This uses _fadeOutSec, so each direction runs at its own speed.
            float _delta = Time.deltaTime * (1.0f / _fadeOutSec);
            _spriteFlicker.alpha = Mathf.MoveTowards(_spriteFlicker.alpha, 1.0f, _delta);
            yield return null;
        }

        StartCoroutine("FadeIn");
    }
}
