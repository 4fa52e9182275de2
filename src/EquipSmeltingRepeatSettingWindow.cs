/*
 * Lets the player choose how many times to repeat smelting by editing a shared
 * EquipSmeltingRepeatData through minus/plus buttons, press-and-hold stepping or a number keypad.
 * Every change ends in UpdateRepeatCount, which refreshes the label, both buttons' enabled state
 * and the action button's gold display. Holding a button runs two coroutines together: one steps
 * the count after each _delay, and the other halves _delay every _uTime seconds and enlarges the
 * step once the delay is tiny. The action button marks the data as in use and tells the smelting
 * window to start.
 */
using UnityEngine;
using System.Collections;

public class EquipSmeltingRepeatSettingWindow : MonoBehaviour {
	public GameObject _objectEquipSmeltingWindow;

	public UILabel _labelCount;

	public GameObject _objectMinusButton;
	public GameObject _objectPlusButton;
	
	public GameObject _objectSortActionButton;

	public float _firstDelay = 0.15f;

	/// <summary>
	/// Step size per click. DelayTimeProcess resets it to 1, and it grows by _addCount during a
	/// long hold.
	/// </summary>
	public int _count = 1;
	public int _addCount = 5;
	public float _uTime = 1.0f;

	private GameObject _objectKeyPad;
	private EquipSmeltingRepeatData _repeatData;

	/// <summary>
	/// Wait between repeated steps while a button is held; DelayTimeProcess shrinks it over time.
	/// </summary>
	private float _delay;

	void OnMoveScreenIn()
	{
		UpdateRepeatCount();
	}
	
	void OnMoveScreenOut()
	{
		
	}

	void SetEquipSmeltingRepeatSettingWindow( EquipSmeltingRepeatData _data )
	{

		_objectSortActionButton.SetActive(false);

		_repeatData = _data;
		// Cleared here; OnClickActionButton sets it back to true.
		_repeatData._isUseRepeat = false;

		UpdateRepeatCount();
	}

	void UpdateRepeatCount()
	{
		_labelCount.text = string.Format("{0}",_repeatData._repeatCount );

		_objectMinusButton.SendMessage("SetButtonEnable", _repeatData.IsAbleMinusRepeatCount() );
		_objectPlusButton.SendMessage("SetButtonEnable", _repeatData.IsAblePlusRepeatCount() );

		// Hidden in SetEquipSmeltingRepeatSettingWindow and shown again here with the per-attempt
		// gold cost.
		_objectSortActionButton.SetActive(true);
		_objectSortActionButton.SendMessage("UpdateGoldState", _repeatData._basicGoldCost  );
	}

	public void OnPressMinusRepeat()
	{
		if( _repeatData.IsAbleMinusRepeatCount() == false )
			return;

		// Stopping first keeps an earlier hold's coroutines from running alongside the new ones;
		// DelayTimeProcess then resets _delay and _count.
		StopAllCoroutines();
		StartCoroutine("DelayTimeProcess");
		StartCoroutine("PressMinusRepeatProcess");
	}

	public void OnReleaseMinusRepeat()
	{
		// Ends both the stepping coroutine and the delay coroutine.
		StopAllCoroutines();
	}

	void OnClickMinusRepeat()
	{
		if( _repeatData.IsAbleMinusRepeatCount() )
		{
			_repeatData.MinusRepeatOptionCount(_count);
		}

		UpdateRepeatCount();
	}
	
	void OnClickPlusRepeat()
	{
		if( _repeatData.IsAblePlusRepeatCount() )
		{
			_repeatData.PlusRepeatOptionCount(_count);
		}

		UpdateRepeatCount();
	}
	
	public void OnPressPlusRepeat()
	{
		if( _repeatData.IsAblePlusRepeatCount() == false )
			return;

		StopAllCoroutines();
		StartCoroutine("DelayTimeProcess");
		StartCoroutine("PressPlusRepeatProcess");
	}
	
	public void OnReleasePlusRepeat()
	{
		StopAllCoroutines();
	}

	IEnumerator PressMinusRepeatProcess()
	{
		// Steps once immediately on press, then again after each _delay, until the count reaches
		// 1.
		while( _repeatData.IsAbleMinusRepeatCount() == true )
		{
			OnClickMinusRepeat();

			yield return new WaitForSeconds( _delay );
		}
	}

	IEnumerator PressPlusRepeatProcess()
	{
		while( _repeatData.IsAblePlusRepeatCount() == true )
		{
			OnClickPlusRepeat();

			yield return new WaitForSeconds( _delay );
		}
	}

	IEnumerator DelayTimeProcess()
	{
		_delay = _firstDelay;
		_count = 1;
		
		float _time = 0;

		// With the defaults 0.15 and 1.0, the delay halves each second to 0.075, 0.0375, 0.01875
		// and 0.009375. At the fifth second that value is below 0.01, so _count goes from 1 to 6
		// and then rises by 5 every further second. The loop exits only once repeated halving
		// reaches zero.
		while( _delay > 0 )
		{
			if( _time < _uTime )
			{
				_time += Time.deltaTime;
			}
			else
			{
				if( _delay < 0.01f )
				{
					_count += _addCount;
				}
				
				_time = 0;
				_delay /= 2.0f;
			}
			
			yield return null;
		}
	}
	
	public void OnClickActionButton()
	{
		// A count of zero does nothing, e.g. when nothing is affordable or the keypad input was 0
		// or unparsable.
		if( _repeatData._repeatCount == 0 )
			return;

		_repeatData._isUseRepeat = true;

		// The smelting window is messaged only while it is active in the hierarchy.
		if( _objectEquipSmeltingWindow != null && _objectEquipSmeltingWindow.activeInHierarchy == true )
		{
			_objectEquipSmeltingWindow.SendMessage("OnClickActionSmelting");
		}
	}

	// 키보드
	public void OnClickKeyPadShow()
	{
		// The keypad is created on first use and reused afterwards, being rebound each time with
		// _maxRepeatAbleCount as its limit.
		if( _objectKeyPad == null )
		{
			_objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard( gameObject, _labelCount, _repeatData._maxRepeatAbleCount, "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON, KeyBoardPopUpWindow.KBPUW_NONE );
		}
		else
		{
			NumberKeyBoardManager.SetNumberKeyBoardData( _objectKeyPad, gameObject, _labelCount, _repeatData._maxRepeatAbleCount, "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON, KeyBoardPopUpWindow.KBPUW_NONE );
		}
	}

	void SetInputLabelCount( string _count )
	{
		_objectKeyPad.SetActive(false);

		int _repeatCount;
		
		// If parsing fails the count becomes 0, which OnClickActionButton then ignores.
		int.TryParse ( _count, out _repeatCount );

		_repeatData._repeatCount = _repeatCount;
		
		UpdateRepeatCount();
	}
}
