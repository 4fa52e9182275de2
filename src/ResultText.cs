/*
 * Plays a result text animation. The normal sprite fades in over 0.2 s while shrinking from 4x to
 * 1x scale. A light sprite then flashes on and fades out. After a one-second hold the normal
 * sprite fades out over 0.25 s and the object deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class ResultText : MonoBehaviour {
	public UISprite		_spriteNormal;
	public UISprite		_spriteLight;

	private float 		_currentTime;
	private Transform 	_transform;

	void OnDestroy()
	{
		this.StopAllCoroutines();
	}

	void OnEnable()
	{
		this.gameObject.transform.localScale 		= Vector3.one;
		this.gameObject.transform.localPosition = Vector3.zero;
	}

	void StartAction()
	{
		_transform 					= this.transform;
		_spriteNormal.alpha 		= 0;
		_spriteLight.alpha 			= 0;
		_currentTime 				= 0;

		this.StopAllCoroutines();
		this.StartCoroutine("ActionProcess");
	}

	IEnumerator ActionProcess()
	{
		float _alphaSec = 0.2f;
		Vector3 _scale 	= new Vector3(3,3,3);

		while (true) 
		{
			_currentTime += Time.deltaTime;

			// Past 0.2 s the values snap to their end state; before that, at 0.1 s for example,
			// alpha is 0.5 and scale is 1 + (3 - 1.5) = 2.5.
			if(_currentTime >= _alphaSec)
			{
				_transform.localScale = Vector3.one;
				_spriteNormal.alpha = 1.0f;
				break;
			}

			//알파값 페이드 인
			_spriteNormal.alpha = _currentTime / _alphaSec;

			//스케일 변경
			_transform.localScale = Vector3.one + (_scale - (_scale * _spriteNormal.alpha));
			yield return null;
		}

		//새지는 연출 변경
		_currentTime 	= 0;
		_spriteLight.alpha = 1.0f;
		yield return new WaitForSeconds(_alphaSec);

		//새지는 연출 페이드 아웃
		while (true) {
			_currentTime += Time.deltaTime;

			if(_currentTime >= _alphaSec)
			{
				_spriteLight.alpha = 0;
				break;
			}

			_spriteLight.alpha = 1.0f - ((float)_currentTime / (float)_alphaSec);
			yield return null;
		}

		//알파값 페이드 아웃
		_currentTime = 0;
		_alphaSec = 0.25f;
		yield return new WaitForSeconds(1.0f);
		while (true) {
			_currentTime += Time.deltaTime;
			
			if(_currentTime >= _alphaSec)
			{
				_spriteNormal.alpha = 0;
				break;
			}
			
			_spriteNormal.alpha = 1.0f - ((float)_currentTime / (float)_alphaSec);
			yield return null;
		}

		this.gameObject.SetActive(false);

		yield break;
	}
}
