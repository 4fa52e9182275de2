/*
 * On enable, flashes the sprite from full alpha to zero over 0.2 real seconds on a cosine curve
 * while growing this transform's x and y scale toward _scaleUp, then deactivates the object;
 * disabling hides the sprite.
 */
using System.Collections;
using UnityEngine;

public class nguiSpriteFlashing : MonoBehaviour
{
    public UISprite _spriteFlashing;
    public float _scaleUp;
    public float _effectSec;

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("Flashing");
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        _spriteFlashing.alpha = 0.0f;
    }

    private IEnumerator Flashing()
    {
        float _time = 0.0f;
        float _prevTime = Time.realtimeSinceStartup;
        float _alphaTime = 0.2f;
        _spriteFlashing.alpha = 1.0f;
        Transform _transform = transform;
        float _cos = 0.0f;

        while (_time < _alphaTime)
        {
            _time += (Time.realtimeSinceStartup - _prevTime);
            _prevTime = Time.realtimeSinceStartup;
            _cos = Mathf.Cos((_time / _alphaTime) * (Mathf.PI / 2));
            _spriteFlashing.alpha = _cos;
            // The step grows with total elapsed time rather than frame time, so the scale speeds
            // up through the flash; for example, with _effectSec 0.1, a frame at 0.1 s can move
            // the scale by up to 1.
            float _delta = _time * (1.0f / _effectSec);
            Vector3 _scale = _transform.localScale;
            _scale.x = Mathf.MoveTowards(_scale.x, _scaleUp, _delta);
            _scale.y = Mathf.MoveTowards(_scale.y, _scaleUp, _delta);
            _transform.localScale = _scale;
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
