/*
 * Shows a step's text one part at a time, with parts split on '@', and plays the voice file at the
 * same position in the '@'-separated file list. Each part fades in and slides up over 0.2 seconds
 * of real time. A click during that animation finishes it at once; a click after it moves to the
 * next part. After the last part it sends EndText to the manager. SetInfoVoice must come before
 * SetInfoText, because the coroutine splits the stored file name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrologTextBox : MonoBehaviour 
{
	public GameObject _objectManager = null;
	public UILabel _labelMent = null;
	public bool _nextText = false;
	public bool _buttonOK = false;

	private Transform _tranformLabel = null;
	private Vector3 _targetPos;
	private Vector3 _startPos;

	private string _fileName = null;

	private void Awake()
	{
		_tranformLabel = _labelMent.transform;
		_targetPos = _tranformLabel.localPosition;

		// The text starts 5 units below its rest position and rises to it.
		_startPos = new Vector3(_targetPos.x, _targetPos.y-5.0f, _targetPos.z);
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	public void OnClickButton()
	{
		_buttonOK = true;
	}

	public void SetInfoText(string _t)
	{
		StopAllCoroutines();
		StartCoroutine("TextProcess",_t);
	}

	public void SetInfoVoice(string _f)
	{
		_fileName = _f;
	}

	IEnumerator TextProcess(string _t)
	{
		_buttonOK = false;

		string[] _strArray = _t.Split('@');
		string[] _fileNameArray = _fileName.Split('@');

		for(int i=0; i<_strArray.Length; i++)
		{
			string _text = _strArray[i];

			_buttonOK = false;
			float _delaySec = 0.2f;
			float _currentSec = 0.0f;
			// Real time is used, so the fade runs even when the time scale is zero.
			float _startSec = Time.realtimeSinceStartup;

			_labelMent.text = _text;

			if(i<_fileNameArray.Length && _fileNameArray[i]!="none")
				GameUtil.PlayAudio(SoundType.ST_VOICE, _fileNameArray[i]);

			_labelMent.alpha = 0.0f;
			_tranformLabel.localPosition = _startPos;

			while(!_buttonOK)
			{
				// Example: at 0.1 s elapsed the rate is 0.5, so alpha is 0.5 and the label sits
				// 2.5 units below its target.
				_currentSec += Time.realtimeSinceStartup - _startSec;
				_startSec = Time.realtimeSinceStartup;
				
				if(_currentSec>=_delaySec)
				{
					_labelMent.alpha = 1.0f;
					_tranformLabel.localPosition =  _targetPos;

					_buttonOK = false;
					break;
				}

				float _rate = _currentSec/_delaySec;

				_labelMent.alpha = _rate;
				_tranformLabel.localPosition = _startPos - (_startPos-_targetPos)*_rate;

				yield return null;
			}

			// A click during the fade is consumed here, so a second click is needed to move on.
			if(_buttonOK)
			{
				_buttonOK = false;
				_labelMent.alpha = 1.0f;
				_tranformLabel.localPosition = _targetPos;
			}
			
			while(!_buttonOK)
			{
				yield return null;
			}
		}

		_objectManager.SendMessage("EndText");
	}
}
