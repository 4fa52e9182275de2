/*
 * Fades a listed set of widgets from full alpha to zero over _fadeOutSec seconds, then deactivates
 * this object; enabling it again restores full alpha.
 */
using UnityEngine;
using System.Collections;

public class ChildWidgetFadeOut : MonoBehaviour
{
    public UIWidget[] _widgetList;
    public float _fadeOutSec;

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        for (int i = 0; i < _widgetList.Length; ++i)
            _widgetList[i].alpha = 1.0f;
    }

    void StartFadeOut()
    {
        StartCoroutine("FadeOut");
    }

    IEnumerator FadeOut()
    {
        float alpha = 1.0f;
        while (alpha != 0.0f)
        {
            // Alpha falls by deltaTime/_fadeOutSec each frame, so going from 1 to 0 takes
            // _fadeOutSec seconds; MoveTowards lands exactly on 0, which ends the loop.
            float delta = Time.deltaTime * (1.0f / _fadeOutSec);
            alpha = Mathf.MoveTowards(alpha, 0.0f, delta);

            for (int i = 0; i < _widgetList.Length; ++i)
                _widgetList[i].alpha = alpha;

            yield return null;
        }

        gameObject.SetActive(false);
    }
}
