using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//스크롤 우측 가능성 표시 애니메이션
public class ScrollPossibilityAnim : MonoBehaviour
{
	//애니메이션
	public Animation _animation = null;
	public string _enableAnim = "ScrollBottom_Anim1";
	public string _disableAnim = "ScrollBottom_Anim2";
	
	//활성화 함수
	private void OnEnable()
	{
		_animation.Play(_enableAnim);
	}

	//부모창 지정
	private void SetAutoCloseParent(GameObject _objectParent)
	{
		StartCoroutine("AutoClose", _objectParent);
	}

	//부모창이 닫히면 이창도 닫힌다
	private IEnumerator AutoClose(GameObject _objectParent)
	{
		//처리시간 확보
		yield return null;

		// Closes when the parent window's local position first moves after the frame the watch
		// started.
		Transform _transformParent = _objectParent.transform;
		Vector3 _startPosition = _transformParent.localPosition;
		
		//창이 변화될 때까지 대기
		while (true)
		{
			if (_startPosition != _transformParent.localPosition)
			{
				break;
			}

			yield return null;
		}

		OnClose();
	}
	
	//창 비활성화
	private void OnClose()
	{
		// The close animation plays only if the open animation is still running; otherwise the
		// object stays active.
		if (_animation.IsPlaying(_enableAnim))
		{
			StartCoroutine("CloseAnimCallback");
		}
	}

	//창 비활성화 콜백 (종료 애니)
	private IEnumerator CloseAnimCallback()
	{
		_animation.Stop();

		_animation.Play(_disableAnim);

		// Deactivates only after the closing animation has finished.
		while (_animation.isPlaying)
		{
			yield return null;
		}

		gameObject.SetActive(false);
	}	
}
