/*
 * Counts one or two UI labels from a starting value to a final value over half a second, after a
 * given delay. Each label takes its values from SetText1Number or SetText2Number, which must come
 * before StartTextNumber because the coroutines read those values. While counting, each
 * intermediate value can also be sent as an int to an optional trigger object, whose method name
 * is set separately. When _isSort is set, a "Sort" message goes to this GameObject after each
 * update.
 */
using UnityEngine;
using System.Collections;

public class ResultDataText : MonoBehaviour
{
	public UILabel _labelText1;
	public UILabel _labelText2;
	public string _stringFormat1;
	public string _stringFormat2;
	public bool _isSort;

	private ResultMinMaxText _textNumber1;
	private ResultMinMaxText _textNumber2;
	private string _stringTrigger1 = string.Empty;
	private string _stringTrigger2 = string.Empty;
	private GameObject _objectTrigger1;
	private GameObject _objectTrigger2;


	void OnDestroy()
	{
		StopAllCoroutines();
	}

	void SetText1Number(ResultMinMaxText _number)
	{
		_textNumber1 = _number;
		if (_labelText1 != null)
		{
			// The label shows the starting value at once, before any counting begins.
			_labelText1.text = string.Format(_stringFormat1, _textNumber1._min);
			if (_isSort)
			{
				gameObject.SendMessage("Sort");
			}
		}
	}

	void SetTriggerObject1(GameObject _obejct)
	{
		_objectTrigger1 = _obejct;
	}

	void SetTriggerFunction1(string _funcion)
	{
		_stringTrigger1 = _funcion;
	}

	void SetTriggerObject2(GameObject _obejct)
	{
		_objectTrigger2 = _obejct;
	}

	void SetTriggerFunction2(string _funcion)
	{
		_stringTrigger2 = _funcion;
	}

	void SetText2Number(ResultMinMaxText _number)
	{
		_textNumber2 = _number;
		if (_labelText2 != null)
		{
			_labelText2.text = string.Format(_stringFormat2, _textNumber2._min);
			if (_isSort)
			{
				gameObject.SendMessage("Sort");
			}
		}
	}

	void StartTextNumber(float _delaySec)
	{
		if (_labelText1 != null)
		{
			// Started by name so that the coroutines show up under these names, and
			// StopAllCoroutines in OnDestroy ends them when the object goes away. A counter is
			// started only for a label that is assigned.
			StartCoroutine("TextNumber1", _delaySec);
		}
		if (_labelText2 != null)
		{
			StartCoroutine("TextNumber2", _delaySec);
		}
	}

	private IEnumerator TextNumber1(float _delaySec)
	{
		//지연시간을 줘서 잠깐 멈춘다.
		yield return new WaitForSeconds(_delaySec);

		const float _timeSec = 0.5f;
		float _currentTime = 0;
		// The gap is computed once and is negative when _max is below _min, so the same formula
		// also counts down.
		int _gapNumber = _textNumber1._max - _textNumber1._min;

		while (true)
		{
			_currentTime += Time.deltaTime;
			// Once 0.5 seconds have passed, the label snaps to the exact _max and the loop ends,
			// so the last value never depends on frame timing.
			if (_currentTime >= _timeSec)
			{
				_labelText1.text = string.Format(_stringFormat1, _textNumber1._max);

				if (_objectTrigger1)
				{
					// The trigger receives the final value as an int, and the values sent during
					// the count are ints as well.
					_objectTrigger1.SendMessage(_stringTrigger1, _textNumber1._max);
				}
				break;
			}

			// For example, with _min 10 and _max 30 the gap is 20, and at 0.25 seconds percent is
			// 0.5, so the label shows 20.
			float percent = _currentTime / _timeSec;
			if (_textNumber1._min < _textNumber1._max)
			{
				_labelText1.text = string.Format(_stringFormat1, (_textNumber1._min + _gapNumber * percent));
			}
			else
			{
				_labelText1.text = string.Format(_stringFormat1, (_textNumber1._min + _gapNumber * percent));
			}

			if (_objectTrigger1)
			{
				_objectTrigger1.SendMessage(_stringTrigger1, (int)(_textNumber1._min + _gapNumber * percent));
			}

			yield return new WaitForSeconds(0.01f);

			if (_isSort)
			{
				gameObject.SendMessage("Sort");
			}
		}

		// Sorts once more after the final value has been written.
		if (_isSort)
		{
			gameObject.SendMessage("Sort");
		}
	}

	private IEnumerator TextNumber2(float _delaySec)
	{
		//지연시간을 줘서 잠깐 멈춘다.
		yield return new WaitForSeconds(_delaySec);

		const float _timeSec = 0.5f;
		float _currentTime = 0;
		int _gapNumber = _textNumber2._max - _textNumber2._min;

		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _timeSec)
			{
				_labelText2.text = string.Format(_stringFormat2, _textNumber2._max);

				if (_objectTrigger2)
				{
					_objectTrigger2.SendMessage(_stringTrigger2, _textNumber2._max);
				}
				break;
			}

			float percent = _currentTime / _timeSec;
			if (_textNumber2._min < _textNumber2._max)
			{
				_labelText2.text = string.Format(_stringFormat2, (_textNumber2._min + _gapNumber * percent));
			}
			else
			{
				_labelText2.text = string.Format(_stringFormat2, (_textNumber2._min + _gapNumber * percent));
			}

			if (_objectTrigger2)
			{
				_objectTrigger2.SendMessage(_stringTrigger2, (int)(_textNumber2._min + _gapNumber * percent));
			}

			yield return new WaitForSeconds(0.01f);

			if (_isSort)
			{
				gameObject.SendMessage("Sort");
			}
		}

		if (_isSort)
		{
			gameObject.SendMessage("Sort");
		}
	}
}
