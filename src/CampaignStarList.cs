/*
 * Shows a row of star icons for a campaign result. Awake dims every star. SetStar then lights the
 * first stars at once, while SetEffectStar lights them one after another with a short shrink
 * animation run by the StarAction coroutine.
 */
#region

using System.Collections;
using UnityEngine;

#endregion

public class CampaignStarList : MonoBehaviour
{
    public GameObject[]             _objectStarIcon;
    private int                     _starCount;
    private float                   _scaleTime;

    private Vector3                 _startScale                  = new Vector3(2.3f, 2.3f, 1.0f);
    private Vector3                 _targetScale                 = new Vector3(2.0f, 2.0f, 1.0f);
    private float                   _movingSeconds             = 0.15f;

    //---------------------------------------
    private void Awake()
    {
        var _objectLength = _objectStarIcon.Length;

        for (var _i = 0; _i < _objectLength; _i++)
        {
            _objectStarIcon[_i].SendMessage("SetSpriteColor", new Color32(65, 50, 0, 255));
        }
    }

    private void SetEffectStar(int _count)
    {
        _starCount = _count;
        // The coroutine is started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("StarAction");
    }

    private IEnumerator StarAction()
    {
        yield return new WaitForSeconds(0.5f);

        Transform _starTransform = null;
        for(var _i = 0; _i < _objectStarIcon.Length; _i++)
        {
            if(_i < _starCount)
            {
                // Stars animate strictly in order, and the next one starts only after the inner
                // loop for this one breaks.
                _objectStarIcon[_i].SendMessage("SetSpriteColor", new Color(1.0f, 1.0f, 1.0f, 1.0f));

                _starTransform = _objectStarIcon[_i].transform;
                _starTransform.localScale = _startScale;

                _scaleTime = 0.0f;
                _movingSeconds = 0.15f;

                while (true)
                {
                    _scaleTime += Time.deltaTime;
                    if (_scaleTime > _movingSeconds)
                    {
                        _starTransform.localScale = _targetScale;
                        break;
                    }

                    var rate = _scaleTime/_movingSeconds;
                    // Scale goes linearly from 2.3 to 2.0 over 0.15 s. At 0.075 s the rate is 0.5
                    // and the scale is 2.15 on x and y, while z stays 1.
                    _starTransform.localScale = _startScale - (_startScale - _targetScale)*rate;

                    yield return null;
                }  
            }
        }
    }

    private void SetStar(int _count)
    {
        _starCount = _count;

        // _count must not exceed the number of star objects.
        for (var _i = 0; _i < _starCount; _i++)
        {
            _objectStarIcon[_i].SendMessage("SetSpriteColor", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        }
    }
}
