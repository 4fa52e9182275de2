/*
 * Animates the color of one sprite or label between an in color and an out color, optionally
 * repeating. ColorFadeData holds the two colors and their durations. StartFadeEffect stops any
 * running fade, shows the out color and starts FadeIn, which hands over to FadeOut on reaching the
 * in color when an out duration is set; FadeOut returns to FadeIn unless _once is set. Every read
 * and write goes to the first assigned target in the order tk2dSprite, tk2dTiled, uiSprite,
 * uiLabel, and _color tracks the current animated value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorFadeData
{
    public Color _inColor;
    public Color _outColor;

    public float _fadeInSec;
    public float _fadeOutSec;

    public ColorFadeData(Color _in, float _inSec, Color _out, float _outSec)
    {
        _inColor = _in;
        _fadeInSec = _inSec;
        _outColor = _out;
        _fadeOutSec = _outSec;
    }
}

public class ColorFadeEffect : MonoBehaviour
{
    public bool _once = false;

    public tk2dTiledSprite _tk2dTiled;
    public tk2dSprite _tk2dSprite;
    public UISprite _uiSprite;
    public UILabel _uiLabel;

    Color _color = new Color(1, 1, 1, 1);
    ColorFadeData _colorFadeData;

    // Use this for initialization
    void Awake()
    {
        if (_tk2dSprite)
            _color = _tk2dSprite.color;
        else if (_tk2dTiled)
            _color = _tk2dTiled.color;
        else if (_uiSprite)
            _color = _uiSprite.color;
        else if (_uiLabel)
            _color = _uiLabel.color;
    }

    void OnDisable()
    {
        StopFadeEffect();
    }

    void OnDestroy()
    {
        StopFadeEffect();
    }

    void InitColor(Color _spriteColor)
    {
        _color = _spriteColor;
        SetColor(_color);
    }

    void InitAlpha(float _alpha)
    {
        if (_tk2dSprite)
            _color = _tk2dSprite.color;
        else if (_tk2dTiled)
            _color = _tk2dTiled.color;
        else if (_uiSprite)
            _color = _uiSprite.color;
        else if (_uiLabel)
            _color = _uiLabel.color;

        // Only the stored value changes; the target's color stays as it is until the next
        // SetColor.
        _color.a = _alpha;
    }

    void SetColor(Color _spriteColor)
    {
        if (_tk2dSprite)
            _tk2dSprite.color = _spriteColor;
        else if (_tk2dTiled)
            _tk2dTiled.color = _spriteColor;
        else if (_uiSprite)
            _uiSprite.color = _spriteColor;
        else if (_uiLabel)
            _uiLabel.color = _spriteColor;
    }

    void StartFadeAlpha(ColorFadeData _colorFade)
    {
        // Overwrites the RGB of both colors in the passed object with the current color, so only
        // alpha animates.
        _colorFade._inColor.r = _color.r;
        _colorFade._inColor.g = _color.g;
        _colorFade._inColor.b = _color.b;

        _colorFade._outColor.r = _color.r;
        _colorFade._outColor.g = _color.g;
        _colorFade._outColor.b = _color.b;
        StartFadeEffect(_colorFade);
    }

    void StartFadeEffect(ColorFadeData _colorFade)
    {
        StopFadeEffect();
        _colorFadeData = _colorFade;
        SetColor(_colorFadeData._outColor);
        StartCoroutine("FadeIn");
    }

    void StopFadeEffect()
    {
        StopAllCoroutines();
    }

    IEnumerator FadeIn()
    {
        while (_color.r != _colorFadeData._inColor.r || _color.g != _colorFadeData._inColor.g ||
            _color.b != _colorFadeData._inColor.b || _color.a != _colorFadeData._inColor.a)
        {
            // Each channel moves at most deltaTime/_fadeInSec per frame: with 0.5 s and a 0.02 s
            // frame that is 0.04, so a full 0 to 1 change takes 25 frames. The loop ends only when
            // all four channels match exactly, which MoveTowards reaches.
            float delta = Time.deltaTime * (1.0f / _colorFadeData._fadeInSec);
            _color.r = Mathf.MoveTowards(_color.r, _colorFadeData._inColor.r, delta);
            _color.g = Mathf.MoveTowards(_color.g, _colorFadeData._inColor.g, delta);
            _color.b = Mathf.MoveTowards(_color.b, _colorFadeData._inColor.b, delta);
            _color.a = Mathf.MoveTowards(_color.a, _colorFadeData._inColor.a, delta);
            SetColor(_color);
            yield return null;
        }

        // A zero or negative out duration leaves the color at _inColor and ends the effect.
        if (_colorFadeData._fadeOutSec > 0.0f)
        {
            StartCoroutine("FadeOut");
        }
    }

    IEnumerator FadeOut()
    {
        while (_color.r != _colorFadeData._outColor.r || _color.g != _colorFadeData._outColor.g ||
            _color.b != _colorFadeData._outColor.b || _color.a != _colorFadeData._outColor.a)
        {
            float delta = Time.deltaTime * (1.0f / _colorFadeData._fadeOutSec);
            _color.r = Mathf.MoveTowards(_color.r, _colorFadeData._outColor.r, delta);
            _color.g = Mathf.MoveTowards(_color.g, _colorFadeData._outColor.g, delta);
            _color.b = Mathf.MoveTowards(_color.b, _colorFadeData._outColor.b, delta);
            _color.a = Mathf.MoveTowards(_color.a, _colorFadeData._outColor.a, delta);
            SetColor(_color);
            yield return null;
        }

        // Without _once, the two coroutines alternate until StopFadeEffect runs, as on disable, on
        // destroy or on a new StartFadeEffect.
        if (_once == false)
        {
            StartCoroutine("FadeIn");
        }
    }
}
