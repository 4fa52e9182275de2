/*
 * Fades the alpha of a set of tk2d sprites in, holds, then fades out, restarting on every enable.
 * FadeProcess runs the phases in order and writes alpha through SetAlpha, which skips null
 * entries. The curve for both fades is chosen by _effectTimeType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectFade : MonoBehaviour
{
    public tk2dSprite[] _spriteEffect;
    public float _totalSeconds;
    public float _fadeInSeconds;
    public float _fadeOutSeconds;
    public EffectTimeType _effectTimeType;

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        // Skipping the coroutine here leaves the sprites at whatever alpha they last had.
        if (_spriteEffect == null)
        {
            GameUtil.Log("EffectFade - OnEnable Null : " + gameObject.name);
            return;
        }

        StopAllCoroutines();
        StartCoroutine("FadeProcess");
    }

    void SetAlpha(float _alpha)
    {
        if (_spriteEffect == null)
        {
            GameUtil.Log("EffectFade - SetAlpha Null : " + gameObject.name);
            return;
        }

        for (int i = 0; i < _spriteEffect.Length; ++i)
        {
            if(_spriteEffect[i] == null)
            {
                GameUtil.Log("EffectFade - SetAlpha tk2dSprite Null : " + gameObject.name);
            }
            else
            {
                Color _setColor = _spriteEffect[i].color;
                _setColor.a = _alpha;
                _spriteEffect[i].color = _setColor;
            }
        }
    }

    IEnumerator FadeProcess()
    { 
        // A fade-in of zero or less skips straight to full alpha.
        if(_fadeInSeconds > 0)
        {
            float _currentTime = 0;

            while (true)
            {                
                _currentTime += Time.deltaTime;

                // The last eased value before the time passes the duration stays until SetAlpha(1)
                // below snaps it to full.
                if (_currentTime > _fadeInSeconds)
                {
                    break;
                }

                switch (_effectTimeType)
                {
                    case EffectTimeType.ETT_NORMAL: SetAlpha(_currentTime / _fadeInSeconds); break;
                    // SIN rises fast then slows, giving sin(π/4) ≈ 0.71 at half time, while COS
                    // starts slow, giving 1 − cos(π/4) ≈ 0.29.
                    case EffectTimeType.ETT_SIN: SetAlpha(Mathf.Sin( (_currentTime/ _fadeInSeconds) * (Mathf.PI/2))); break;
                    case EffectTimeType.ETT_COS: SetAlpha(1 - Mathf.Cos((_currentTime / _fadeInSeconds) * (Mathf.PI / 2))); break;
                }

                yield return null;
            }
        }

        SetAlpha(1);

        // Without a fade-out the sprites stay fully opaque after the fade-in.
        if(_fadeOutSeconds > 0)
        {
            // The hold is what remains of _totalSeconds after both fades: total 3, in 0.5 and out
            // 1 hold for 1.5 seconds.
            yield return new WaitForSeconds(_totalSeconds - _fadeInSeconds - _fadeOutSeconds);

            float _currentTime = 0;

            while (true)
            {                
                _currentTime += Time.deltaTime;

                if (_currentTime > _fadeOutSeconds)
                {
                    break;
                }

                switch (_effectTimeType)
                {
                    case EffectTimeType.ETT_NORMAL: SetAlpha(1 - _currentTime / _fadeOutSeconds); break;
                    // These mirror the fade-in curves, so SIN drops quickly at first and COS drops
                    // slowly at first.
                    case EffectTimeType.ETT_SIN: SetAlpha(1 - Mathf.Sin( (_currentTime / _fadeOutSeconds) * (Mathf.PI / 2))); break;
                    case EffectTimeType.ETT_COS: SetAlpha(Mathf.Cos((_currentTime / _fadeOutSeconds) * (Mathf.PI / 2))); break;
                }

                yield return null;
            }

            SetAlpha(0);
        }
    }
}
