/*
 * Displays one level-up row. SetObjectItem copies the row text into the labels, asks _objectSort
 * to sort, and grows the row's y scale from 0 to 1 over 0.2 s. FlickerAction shows the flicker
 * object if the row data asks for it.
 */
using UnityEngine;
using System.Collections;

public class LevleUpObjectItem : MonoBehaviour
{
	public UILabel _labelName;
	public UILabel _labelValue1;
	public UILabel _labelValue2;
	public GameObject _objectFlicker;
	public GameObject _objectSort;

	private LevelUpObjectItem _info;
	private bool _isApplicationQuit;
	private void OnApplicationQuit()
	{
		_isApplicationQuit = true;
	}
	private void OnDisable()
	{
		// Cleanup is skipped while the application quits or when LoadingManager.IsNotChangeLevel
		// is true. Otherwise the row data is dropped and the flicker is hidden.
		if (_isApplicationQuit)
			return;

		if (LoadingManager.IsNotChangeLevel())
			return;
		
		_info = null;
		StopAllCoroutines();

		if (_objectFlicker != null)
		{
			_objectFlicker.SetActive(false);
		}
	}
	private void SetObjectItem(LevelUpObjectItem _data)
	{
		_info = _data;
		_labelName.text = _data._name;
		_labelValue1.text = _data._value1;
		_labelValue2.text = _data._value2;
		_objectSort.SendMessage("Sort");

		StartCoroutine("StartObjectEvent");
	}

	private IEnumerator StartObjectEvent()
	{
		float _currentTime = 0f;
		float _scaleSec = 0.2f;
		float _lerpTime = 0f;
		Vector3 _v3 = Vector3.one;

		while(true)
		{
			_currentTime += Time.deltaTime;
			_lerpTime += (Time.deltaTime / _scaleSec);
			if (_currentTime >= _scaleSec)
			{
				transform.localScale = Vector3.one;
				break;
			}
			
			float _currentScale = Mathf.Lerp(0,1,_lerpTime);
			_v3.y = _currentScale;
			
			transform.localScale = _v3;
			yield return null;
		}
	}

	private void FlickerAction()
	{
		// The row data comes from SetObjectItem, and a disable clears it, so this expects
		// SetObjectItem to have run since the last disable.
		if (_info._isflicker)
		{
			_objectFlicker.SetActive(true);
		}
	}
}
