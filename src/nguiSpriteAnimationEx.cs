using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a UISprite frame by frame from a list of sprite names while enabled, in the "Process"
/// coroutine that SavingManager stops by name to save power.
/// </summary>
public class nguiSpriteAnimationEx : MonoBehaviour
{
    public UISprite _sprite;
    public string[] _spriteNames;
    public float _frameSec = 0.1f;
    public bool _loop = true;

    private void OnEnable()
    {
        if (_sprite == null)
        {
            _sprite = GetComponent<UISprite>();
        }

        StartCoroutine("Process");
    }

    private void OnDisable()
    {
        StopCoroutine("Process");
    }

    /// <summary>
    /// Shows each name in turn for _frameSec; without _loop it stays on the last frame.
    /// </summary>
    private IEnumerator Process()
    {
        if (_sprite == null || _spriteNames == null || _spriteNames.Length == 0)
        {
            yield break;
        }

        int _frame = 0;

        while (true)
        {
            _sprite.spriteName = _spriteNames[_frame];

            yield return new WaitForSeconds(_frameSec);

            ++_frame;

            if (_frame >= _spriteNames.Length)
            {
                if (!_loop)
                {
                    yield break;
                }

                _frame = 0;
            }
        }
    }
}
