/*
 * Fades a UISprite's alpha between 0 and 1 at 1.25 per second, so a full fade takes 0.8 seconds,
 * and FadeOut waits half a second before it starts. Unless _once is set, each fade starts the
 * other and the sprite keeps pulsing. With _once set, a fade-out started by StartFadeOut ends by
 * sending OnFadeEnd to the object it was given.
 */
using System.Collections;
using UnityEngine;

public class nguiSpriteFade : MonoBehaviour
{
    public UISprite _uiSprite;
    public bool _autoStart;
    public bool _once;
    private GameObject _objectTriggerComplete;
    /// <summary>
    /// Alpha is kept here and copied onto the sprite each frame, so the sprite's color becomes
    /// white with this alpha.
    /// </summary>
    private Color _color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    private void Start()
    {
        if (_autoStart)
        {
            StartCoroutine("FadeOut");
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void StartFadeIn()
    {
        StopAllCoroutines();
        _color.a = 0.0f;
        StartCoroutine("FadeIn");
    }

    private void StartFadeOut(GameObject _objectComplete)
    {
        StopAllCoroutines();
        _color.a = 1.0f;
        StartCoroutine("FadeOut");
        // This is assigned after FadeOut starts, which is fine because FadeOut reads it only after
        // its first wait.
        _objectTriggerComplete = _objectComplete;
    }

    private IEnumerator FadeIn()
    {
        while (_color.a != 1.0f)
        {
            float _delta = Time.deltaTime * 1.25f;
            _color.a = Mathf.MoveTowards(_color.a, 1.0f, _delta);
            _uiSprite.color = _color;
            yield return null;
        }

        if (!_once)
        {
            StartCoroutine("FadeOut");
        }
    }

    private IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(0.5f);

        while (_color.a != 0.0f)
        {
            float _delta = Time.deltaTime * 1.25f;
            _color.a = Mathf.MoveTowards(_color.a, 0.0f, _delta);
            _uiSprite.color = _color;
            yield return null;
        }

        if (!_once)
        {
            StartCoroutine("FadeIn");
        }
        else if (_objectTriggerComplete != null)
        {
            _objectTriggerComplete.SendMessage("OnFadeEnd");
            _objectTriggerComplete = null;
        }
    }
}
