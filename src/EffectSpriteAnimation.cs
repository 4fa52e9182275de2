/*
 * Flipbook animation that shows each name in _animName on a tk2d sprite for _animSeconds, wrapping
 * to the first when _loop is set and otherwise stopping on the last. Play restarts it from the
 * first name.
 */
using UnityEngine;
using System.Collections;

public class EffectSpriteAnimation : MonoBehaviour
{
    public tk2dSprite _tk2dSprite;
    public string[] _animName;
    public float _animSeconds = 0.1f;
    public bool _playAutomatically = true;
    public bool _loop = true;

    void OnEnable()
    {
        if(_playAutomatically)
        {
            Play();
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator Process()
    {
        // The first sprite is set one frame after Play, not immediately.
        yield return null;

        int _currentKey = 0;

        while(true)
        { 
            _tk2dSprite.SetSprite(_animName[_currentKey]);
            yield return new WaitForSeconds(_animSeconds);

            if (++_currentKey >= _animName.Length)
            {
                if(_loop)
                {
                    _currentKey = 0;
                }
                else
                {
                    break;
                }
            }
        }
    }

    public void Play()
    {
        StopAllCoroutines();
        StartCoroutine("Process");
    }
}
