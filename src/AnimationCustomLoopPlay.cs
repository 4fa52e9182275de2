/*
 * Plays a legacy Animation clip by sampling it by hand each frame from real time, repeating the
 * section between two marks until a touch or a jump ends the loop. AnimPlay starts the Play
 * coroutine; OnTouchEvent and AnimJump set _isLoopEnd and move _progressTime, which the coroutine
 * reads on its next frame. Disabling the object stops the playback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationCustomLoopPlay : MonoBehaviour
{
    public Animation _animation;
    public string _animSound;
    public float _animLoopStartSeconds;
    public float _animLoopEndSeconds;
    public float _animLoopEndOnceSeconds;

    private bool _isLoopEnd;
    private float _progressTime;
    private string _stringAnim;

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private void AnimPlay(string _anim)
    {
        if (_animation == null)
        {
            return;
        }

        if(_animation.GetClip(_anim) == null)
        {
            GameUtil.Log("AnimationCustomLoopPlay None Play Anim Clip : " + _anim);
            return;
        }

        // Stopping first means a single Play coroutine writes _progressTime and the sampled pose.
        StopAllCoroutines();

        GameUtil.PlayAudio(SoundType.ST_EFFECT, _animSound);

        _isLoopEnd = false;
        _stringAnim = _anim;
        StartCoroutine("Play");
    }

    private void AnimJump(float _normalizedTime)
    {
        if (_animation == null)
        {
            return;
        }

        if (_animation.isPlaying == false)
        {
            return;
        }

        // Only jumps forward: if the clip is already at or past the target, nothing changes.
        if(_animation[_stringAnim].normalizedTime >= _normalizedTime)
        {
            return;
        }

        _isLoopEnd = true;
        // Converts to seconds so the coroutine continues from the jump point; a 3 s clip jumped to
        // 0.5 resumes at 1.5 s.
        _progressTime = _animation[_stringAnim].length * _normalizedTime;
        _animation[_stringAnim].normalizedTime = _normalizedTime;
    }

    private void OnTouchEvent()
    {
        if (_isLoopEnd)
        {
            return;
        }

        _isLoopEnd = true;
        _progressTime = _animLoopEndOnceSeconds;
    }

    IEnumerator Play()
    {
        AnimationState _currState = _animation[_stringAnim];

        bool _isPlaying = true;
        float _timeAtLastFrame = 0;
        float _timeAtCurrentFrame = 0;
        float _deltaTime = 0;

        _progressTime = 0;
        _animation.Play(_stringAnim);
        _timeAtLastFrame = Time.realtimeSinceStartup;

        while (_isPlaying)
        {
            // Real time is used, so playback keeps running when Time.timeScale is zero.
            _timeAtCurrentFrame = Time.realtimeSinceStartup;
            _deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
            _timeAtLastFrame = _timeAtCurrentFrame;

            _progressTime += _deltaTime;

            // With start 1.0 and end 2.0, a progress of 2.03 resets to exactly 1.0, dropping the
            // overshoot, and the sound plays again on each pass.
            if(_isLoopEnd == false && _progressTime >= _animLoopEndSeconds)
            {
                _progressTime = _animLoopStartSeconds;
                GameUtil.PlayAudio(SoundType.ST_EFFECT, _animSound);
            }

            _currState.normalizedTime = (_progressTime / _currState.length);
            _animation.Sample();

            // Once past the loop, a clip with WrapMode.Loop restarts from zero and plays in full;
            // any other wrap mode ends the coroutine.
            if (_progressTime >= _currState.length)
            {
                if (_currState.wrapMode != WrapMode.Loop)
                {
                    _isPlaying = false;
                }
                else
                {
                    _progressTime = 0;
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
