/*
 * Plays the animation clip that matches a castle rate.
 */
using UnityEngine;

public class GuildwarObjectAnimationPlay : MonoBehaviour
{
    public Animation _animation;
    public string[] _animationName;
    public float[] _animLimitRate;

    void SetCastleValue(float _rate)
    {
        int _idx = 0;

        // Picks the first threshold the rate reaches, falling back to index 0; with limits 0.7,
        // 0.3 and 0, a rate of 0.5 selects index 1. Missing, empty or out-of-range clips play
        // nothing.
        for(int i = 0, max = _animLimitRate.Length; i < max; i++)
        {
            if(_rate >= _animLimitRate[i])
            {
                _idx = i;
                break;
            }
        }

        if (_animationName.Length <= 0 || _idx >= _animationName.Length)
            return;

        if (string.IsNullOrEmpty(_animationName[_idx]))
            return;

        if (_animation.GetClip(_animationName[_idx]) == null)
            return;

        if (_idx < _animationName.Length)
            _animation.Play(_animationName[_idx]);
    }
}
