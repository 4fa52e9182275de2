/*
 * Fades a black tiled sprite in and out through SetBlackFadeIn and SetBlackFadeOut, which are
 * private and reached by message name. _fadeState sets the allowed order. A fade-in is ignored
 * while the sprite is fading in or already faded in. A fade-out starts only after a fade-in and
 * only while the sprite is active, and each start stops any running fade first. Alpha follows a
 * quarter sine or cosine curve, and keeps advancing on real time while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleReadyExtendBlackBack : MonoBehaviour
{
    public tk2dTiledSprite _tk2dTiledSpriteBlackBack;

    public float _fadeInSeconds;
    public float _fadeOutSeconds;

    /// <summary>
    /// Stays FS_FADE_IN after a fade-in finishes and returns to FS_NONE only when a fade-out
    /// completes or the component is disabled.
    /// </summary>
    private FadeState _fadeState = FadeState.FS_NONE;

    private enum FadeState
    {
        FS_NONE,
        FS_FADE_IN,
        FS_FADE_OUT,
    }

    //--------------------------------------
    //
    //      Event
    //
    //--------------------------------------

    void OnDisable()
    {
        // Resets the state so the next SetBlackFadeIn is not ignored.
        _fadeState = FadeState.FS_NONE;
        if (_tk2dTiledSpriteBlackBack != null)
        {
            _tk2dTiledSpriteBlackBack.gameObject.SetActive(false);
        }
    }

    //--------------------------------------
    //
    //      Function
    //
    //--------------------------------------

    void SetBlackFadeIn()
    {
        if (_fadeState == FadeState.FS_FADE_IN)
        {
            return;
        }

        _fadeState = FadeState.FS_FADE_IN;

        _tk2dTiledSpriteBlackBack.gameObject.SetActive(true);
        // Each fade-in starts fully transparent.
        _tk2dTiledSpriteBlackBack.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        // Stops a running FadeOut so it cannot hide the sprite or reset the state partway through
        // this fade-in.
        StopAllCoroutines();

        StartCoroutine("FadeIn");
    }

    void SetBlackFadeOut()
    {
        if (_fadeState != FadeState.FS_FADE_IN)
        {
            return;
        }

        if (_tk2dTiledSpriteBlackBack.gameObject.activeInHierarchy == true)
        {
            _fadeState = FadeState.FS_FADE_OUT;

            // Each fade-out starts fully opaque, even if the fade-in had not finished.
            _tk2dTiledSpriteBlackBack.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            StopAllCoroutines();

            StartCoroutine("FadeOut");
        }
    }

    IEnumerator FadeIn()
    {
        Color _color = _tk2dTiledSpriteBlackBack.color;
        float _time = 0.0f;
        float _prevTime = Time.realtimeSinceStartup;

        // With _fadeInSeconds at 0 the loop is skipped and alpha is set straight to 1; otherwise
        // alpha is sin(t/T·π/2), for example 0.5 s total at 0.25 s gives sin(π/4) ≈ 0.71.
        while (_time < _fadeInSeconds)
        {
            if (Time.timeScale > 0.0f)
            {
                _time += Time.deltaTime;
            }
            else
            {
                // While the game is paused, elapsed real time is measured between frames so the
                // fade still moves.
                _time += Time.realtimeSinceStartup - _prevTime;
                _prevTime = Time.realtimeSinceStartup;
            }

            _color.a = ( (1.0f) * Mathf.Sin((_time / _fadeInSeconds) * (Mathf.PI * 0.5f)) );
            _tk2dTiledSpriteBlackBack.color = _color;

            yield return null;
        }

        // Sets alpha to exactly 1, since the last loop step can stop short of it.
        _color.a = 1.0f;
        _tk2dTiledSpriteBlackBack.color = _color;
    }

    IEnumerator FadeOut()
    {
        Color _color = _tk2dTiledSpriteBlackBack.color;
        float _time = 0.0f;
        float _prevTime = Time.realtimeSinceStartup;

        while (_time < _fadeOutSeconds)
        {
            if (Time.timeScale > 0.0f)
            {
                _time += Time.deltaTime;
            }
            else
            {
                _time += Time.realtimeSinceStartup - _prevTime;
                _prevTime = Time.realtimeSinceStartup;
            }

            // The cosine takes alpha from 1 down to 0 over _fadeOutSeconds.
            _color.a = ( (1.0f) * Mathf.Cos((_time / _fadeOutSeconds) * (Mathf.PI * 0.5f)) );
            _tk2dTiledSpriteBlackBack.color = _color;

            yield return null;
        }

        // The sprite is hidden and the state cleared only when the fade-out completes.
        _tk2dTiledSpriteBlackBack.gameObject.SetActive(false);

        _fadeState = FadeState.FS_NONE;
    }
}
