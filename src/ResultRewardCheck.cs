/*
 * Slides four button groups from their hide positions to their show positions over half a second
 * once OnShowProcess is called. Awake places every group at its hide position first. ShowProcess
 * eases the movement with a cosine curve, snaps each group to its end position, waits one frame,
 * then runs GameUtil.ReverseZPosByTranform on all four groups. Disabling the object stops the
 * animation wherever it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultRewardCheck : MonoBehaviour 
{	
	public Transform _transformTopButtonList;
	public Transform _transformBottomButtonList;
	public Transform _transformLeftButtonList;
	public Transform _transformRightButtonList;

	public Vector3 _topButtonHidePos;
	public Vector3 _topButtonShowPos;
	public Vector3 _bottomButtonHidePos;
	public Vector3 _bottomButtonShowPos;
	public Vector3 _leftButtonHidePos;
	public Vector3 _leftButtonShowPos;
	public Vector3 _rightButtonHidePos;
	public Vector3 _rightButtonShowPos;

	void Awake()
	{
		_transformTopButtonList.localPosition = _topButtonHidePos;
		_transformBottomButtonList.localPosition = _bottomButtonHidePos;
		_transformLeftButtonList.localPosition = _leftButtonHidePos;
		_transformRightButtonList.localPosition = _rightButtonHidePos;
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void OnShowProcess()
	{
		StartCoroutine("ShowProcess");
	}

	/// <summary>
	/// The rate is 1 - cos(t/0.5 * π/2), so the groups start slowly and speed up; at t = 0.25 s the
	/// rate is about 0.29. Once time passes 0.5 s the groups are snapped to the show positions, so
	/// a long frame cannot overshoot.
	/// </summary>
	IEnumerator ShowProcess()
	{
		float _currentTime = 0.0f;
		float _movingSeconds = 0.5f;

		while(true)
		{
			_currentTime += Time.deltaTime;

			if( _currentTime > _movingSeconds )
			{
				_transformTopButtonList.localPosition = _topButtonShowPos;
				_transformBottomButtonList.localPosition = _bottomButtonShowPos;
				_transformLeftButtonList.localPosition = _leftButtonShowPos;
				_transformRightButtonList.localPosition = _rightButtonShowPos;
				break;
			}

			float _rate = 1.0f - Mathf.Cos( (_currentTime / _movingSeconds) * (Mathf.PI/2.0f) );
			
			_transformTopButtonList.localPosition = _topButtonHidePos - (_topButtonHidePos - _topButtonShowPos) * _rate;
			_transformBottomButtonList.localPosition = _bottomButtonHidePos - (_bottomButtonHidePos - _bottomButtonShowPos) * _rate;
			_transformLeftButtonList.localPosition = _leftButtonHidePos - (_leftButtonHidePos - _leftButtonShowPos) * _rate;
			_transformRightButtonList.localPosition = _rightButtonHidePos - (_rightButtonHidePos - _rightButtonShowPos) * _rate;

			yield return null;
		}

		_transformTopButtonList.localPosition = _topButtonShowPos;
		_transformBottomButtonList.localPosition = _bottomButtonShowPos;
		_transformLeftButtonList.localPosition = _leftButtonShowPos;
		_transformRightButtonList.localPosition = _rightButtonShowPos;
		
		// Waits one frame after the final positions are set, before the Z positions are reversed.
		yield return null;
		
		GameUtil.ReverseZPosByTranform(_transformTopButtonList);
		GameUtil.ReverseZPosByTranform(_transformBottomButtonList);
		GameUtil.ReverseZPosByTranform(_transformLeftButtonList);
		GameUtil.ReverseZPosByTranform(_transformRightButtonList);
	}
}
