/*
 * Plays _animation when enabled. If timeScale is 0, it advances the named clip by real time and
 * samples it each frame, so the clip still animates while scaled time is stopped.
 */
using UnityEngine;
using System.Collections;

public class AnimationPausePlay : MonoBehaviour {
	public Animation _animation;
	public string _stringAnim;

	void OnEnable()
	{
		if( _animation != null )
		{
			StartCoroutine("Play");
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public IEnumerator Play()
	{
		if( Time.timeScale == 0 )
		{
			AnimationState currState = _animation[_stringAnim];

			bool isPlaying = true;
			float progressTime = 0.0f;
			float timeAtLastFrame = 0.0f; 
			float timeAtCurrentFrame = 0.0f;
			float deltaTime = 0.0f;

			_animation.Play();
			timeAtLastFrame = Time.realtimeSinceStartup;
			
			while(isPlaying)
			{
				timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = timeAtCurrentFrame - timeAtLastFrame;
				timeAtLastFrame = timeAtCurrentFrame;
				
				progressTime += deltaTime;
				// normalizedTime is the progress divided by the clip length; for example, 0.5 s
				// into a 2 s clip gives 0.5.
				currState.normalizedTime = progressTime / currState.length;
				
				_animation.Sample();
				
				
				if( progressTime >= currState.length )
				{
					// A looping clip restarts from zero; any other wrap mode ends the coroutine
					// once the full length has played.
					if( currState.wrapMode != WrapMode.Loop )
					{
						isPlaying = false;
					}
					else
					{
						progressTime = 0.0f;
					}
				}

				yield return new WaitForEndOfFrame();			
			}
		}
		else
		{
			_animation.Play();
		}
	}
}
