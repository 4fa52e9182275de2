/*
 * Tints a battle character by showing its first sprite in a colour from ColorData, and the grid
 * additive sprite too when the data asks for it. SaveDefaultColor must run first: until it records
 * the colours, SetColor does nothing and SetDefaultColor restores nothing. SetColor starts
 * CharacterEffectProcess, which fades alpha in, holds, fades out, and then either restarts or
 * restores the saved colours and hides the sprites. Disabling the component restores the defaults
 * and stops all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
=========================================================================================================
    전투캐릭터 컬러값
=========================================================================================================
*/
public class BattleCharColor : MonoBehaviour
{
    /// <summary>
    /// Only element 0 is ever tinted, shown or hidden; the other entries only have their colours
    /// saved. Index [0] is read without a length check, so at least one sprite is required.
    /// </summary>
    public tk2dSprite[] _spriteList;
    /// <summary>
    /// Set by AddGridAdditive; SaveDefaultColor reads its colour, so the grid sprite must be
    /// attached before defaults are saved.
    /// </summary>
    private tk2dSprite _gridAdditive;   //with grid Additive

    // default
    private List<Color> _defaultColorList = new List<Color>();
    private Color _defaultGridColor = Color.white;

    #region unity event

    private void OnDestory()
    {
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        SetDefaultColor();
        StopAllCoroutines();
    }

    #endregion

    // gridAdditive추가
    private void AddGridAdditive(GameObject _object)
    {
        _gridAdditive = GameUtil.GetSafeComponent<tk2dSprite>(_object);
    }

    // save default color
    private void SaveDefaultColor()
    {
        // Clearing first makes a repeated save re-capture the colours rather than append to them,
        // which keeps the indices aligned with _spriteList.
        _defaultColorList.Clear();
        for (int i = 0; i < _spriteList.Length; i++)
        {
            _defaultColorList.Add(_spriteList[i].color);
        }

        _defaultGridColor = _gridAdditive.color;
    }

    private void SetDefaultColor()
    {
        StopAllCoroutines();

        if (_defaultColorList.Count > 0)
        {
            _spriteList[0].color = _defaultColorList[0];
            _spriteList[0].gameObject.SetActive(false);
        }

        // The grid is restored only once defaults have been saved and a grid sprite exists.
        if (_gridAdditive != null && _defaultColorList.Count > 0)
        {
            _gridAdditive.color = _defaultGridColor;
            _gridAdditive.gameObject.SetActive(false);
        }
    }

    // color fade
    private void SetColor(ColorData _colorData)
    {
        // no default color -> no more color
        if (_defaultColorList.Count == 0)
        {
            return;
        }

        // A positive duration starts an effect; zero or less snaps the colours back to the saved
        // ones without hiding the sprites.
        if (_colorData._charEffectColorSec > 0f)
        {
            _spriteList[0].gameObject.SetActive(true);
            _spriteList[0].color = GameUtil.GetStringByColor(_colorData._charEffectColor);
            if(_colorData._includeGridcolor == true)
            {
                _gridAdditive.gameObject.SetActive(true);
                _gridAdditive.color = _spriteList[0].color;
            }
            
            // Starting by name lets the by-name StopCoroutine cancel the previous run, so a new
            // effect replaces the running one instead of stacking with it.
            StopCoroutine("CharacterEffectProcess");
            StartCoroutine("CharacterEffectProcess", _colorData);
        }
        else
        {            
            StopCoroutine("CharacterEffectProcess");
            _spriteList[0].color = _defaultColorList[0];
            if (_colorData._includeGridcolor == true)
            {
                _gridAdditive.color = _defaultGridColor;
            }
        }
    }

    private IEnumerator CharacterEffectProcess(ColorData _colorData)
    {
        if (_colorData._charEffectColorSec > 0f)
        {
            tk2dSprite _sprite = _spriteList[0];

            // effect in sec
            if (_colorData._charEffectColorInSec > 0f)
            {
                float _currentTime = 0f;
                Color _color = _sprite.color;
                // Alpha follows 1 - cos(t / in * pi/2), easing from 0 to 1. For example, in = 0.5
                // s at t = 0.25 s gives 1 - cos(pi/4) ≈ 0.29. Only alpha changes; RGB stays as
                // SetColor set it.
                while ((_currentTime += Time.deltaTime) < _colorData._charEffectColorInSec)
                {
                    _color.a = 1f - Mathf.Cos((_currentTime / _colorData._charEffectColorInSec) * (Mathf.PI / 2f));
                    _sprite.color = _color;
                    if (_colorData._includeGridcolor == true)
                    {
                        _gridAdditive.color = _sprite.color;
                    }
                    yield return null;
                }

                _color.a = 1f;
                _sprite.color = _color;
                if (_colorData._includeGridcolor == true)
                {
                    _gridAdditive.color = _sprite.color;
                }
            }

            // effect hold sec
            yield return new WaitForSeconds(_colorData._charEffectColorSec - _colorData._charEffectColorInSec - _colorData._charEffectColorOutSec);

            // effect out sec
            if (_colorData._charEffectColorOutSec > 0f)
            {
                float _currentTime = 0f;
                Color _color = _sprite.color;
                // Mirrors the fade-in: alpha = cos(t / out * pi/2), falling from 1 to 0.
                while ((_currentTime += Time.deltaTime) < _colorData._charEffectColorOutSec)
                {
                    _color.a = Mathf.Cos((_currentTime / _colorData._charEffectColorOutSec) * (Mathf.PI / 2f));
                    _sprite.color = _color;
                    if (_colorData._includeGridcolor == true)
                    {
                        _gridAdditive.color = _sprite.color;
                    }
                    yield return null;
                }

                _color.a = 0f;
                _sprite.color = _color;
                if (_colorData._includeGridcolor == true)
                {
                    _gridAdditive.color = _sprite.color;
                }
            }
        }

        if (_colorData._loop)
        {
            // Restarted by name so that the by-name StopCoroutine in SetColor can still end the
            // loop.
            StartCoroutine("CharacterEffectProcess", _colorData);
        }
        else
        {
            _spriteList[0].color = _defaultColorList[0];
            _spriteList[0].gameObject.SetActive(false);

            if (_colorData._includeGridcolor == true)
            {
                _gridAdditive.color = _defaultGridColor;
                _gridAdditive.gameObject.SetActive(false);
            }
        }
        
    }


}
