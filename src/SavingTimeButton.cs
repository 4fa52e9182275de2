/*
 * One toggle in the idle-time choice. When it is on, it stores its number with
 * SetIdleModeSelectTimeIndex. SavingModeControll reads GetIdleModeSelectTimeIndex to pick its idle
 * threshold. Messages set its number, label, on state and enabled look.
 */
using UnityEngine;

public class SavingTimeButton : MonoBehaviour
{

	public UILabel _labelTime;
	public BoxCollider _collider;
	public UISprite _sprBackground;
	public UIToggle _toggleButton;
	int _buttonNumber;

	public Color _colorDisable;
	public Color _colorNoneSelect;
	public Color _colorSelect;

	private void SetButtonName( string text )
	{
		_labelTime.text = text;
	}

	private void SetButtonNumber( int _index )
	{
		_buttonNumber = _index;
	}

	private void SetButton( int _index )
	{
		// A disabled button ignores selection and keeps its previous toggle state.
		if(!_collider.enabled){
			return;
		}
		_toggleButton.value = (_buttonNumber == _index);
		
	}

	private void SetButtonDisableOnOf( bool _isDisable )
	{
		if(_isDisable){
			// Alpha 0 hides the check sprite while disabled. Enabling the button restores it only
			// when the toggle is on.
			_toggleButton.activeSprite.color= new Color32(255,255,255,0);
			_labelTime.gradientTop = _colorDisable;
			_labelTime.gradientBottom = _colorDisable;
			_collider.enabled = false;

		}
		else{
			if(_toggleButton.value){
				_toggleButton.activeSprite.color= new Color32(255,255,255,255);
				_labelTime.gradientTop = _colorSelect;
				_labelTime.gradientBottom = _colorSelect;	
				// Re-enabling a button that is on also writes its number as the stored index.
				UserDataManager.UserData.SetIdleModeSelectTimeIndex( _buttonNumber );

			}
			else{
				_labelTime.gradientTop = _colorNoneSelect;
				_labelTime.gradientBottom = _colorNoneSelect;
			}
				_collider.enabled = true;
		}
	}

	public void OnClickButton()
	{
		// UIToggle.current is the toggle whose change raised this callback.
		UIToggle _toggle = UIToggle.current;
		if(!_toggle.value){
			
			_labelTime.gradientTop = _colorNoneSelect;
			_labelTime.gradientBottom = _colorNoneSelect;
		}
		else{
			
			_labelTime.gradientTop = _colorSelect;
			_labelTime.gradientBottom = _colorSelect;
			UserDataManager.UserData.SetIdleModeSelectTimeIndex( _buttonNumber );
		}
	}

}
