/*
 * Unlocks the saving-mode screen with a press and hold. Pressing fades the unlock sprite in over
 * _unLockPressSec real seconds. Releasing or disabling stops the fade and clears the sprite. A
 * completed hold re-enables GUI camera input through SavingModeControll and hides _objectRoot.
 */
using System.Collections;
using UnityEngine;

public class SavingModeRelease : MonoBehaviour
{
	public GameObject _objectRoot;
	public UISprite _spriteUnLockEffect;
	float _unLockPressSec = 1.2f;

	void Awake(){
		// The configured value replaces the 1.2-second default.
		_unLockPressSec = (float)GameDefaultData.Data._screenUnlockSecond;
	}

	void OnDisable()
	{
		OnReleaseUnLock();
	}

	public void OnPressUnLock()
	{
		_spriteUnLockEffect.alpha = 0;
		StartCoroutine("OnUnLockProcess");
	}

	public void OnReleaseUnLock()
	{
		_spriteUnLockEffect.alpha = 0;
		StopCoroutine("OnUnLockProcess");
	}

	IEnumerator OnUnLockProcess()
	{
		yield return null;

		float _rate = 0.0f;
		float _time = 0.0f;
		float _prevTime = Time.realtimeSinceStartup;

		while ( true )
		{
			if ( _time > _unLockPressSec )
			{
				_spriteUnLockEffect.alpha = 1.0f;
				ScreenUnLock();
				break;
			}

			_time += Time.realtimeSinceStartup - _prevTime;
			_prevTime = Time.realtimeSinceStartup;

			// Example: with a 1.2-second hold, 0.6 seconds gives a rate and alpha of 0.5.
			_rate = _time / _unLockPressSec;

			float _alpha = 1.0f * Mathf.Min( 1.0f, _rate );

			_spriteUnLockEffect.alpha = _alpha;

			yield return null;
		}
	}

	void ScreenUnLock(){
		if ((bool)SavingModeControll.instance){
			SavingModeControll.instance.CamOnSystem();
		}
		_objectRoot.SetActive(false);
	}

}
