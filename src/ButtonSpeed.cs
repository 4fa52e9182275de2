/*
 * Cycles game speed between 1x and 2x on click and shows the matching sprite; the start index
 * follows the current time scale, and SetGameEnd forces 1x and blocks further clicks.
 */
using UnityEngine;

public class ButtonSpeed : MonoBehaviour {
	public UISprite _background;
	public string[] _spriteList;

	private int _selectIndex;

	private bool _clickBlock;
	
	void Awake() {
		if ( Time.timeScale == 1.0f ) {
			_selectIndex = 0;
		}
		else if ( Time.timeScale == 2.0f ) {
			_selectIndex = 1;
		}
		
		SetBackground();
	}

	void OnEnable()
	{
		if (BattlePlayManager.IsSpeedButtonAvailable() == true)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	void SetGameEnd() {
		_selectIndex = 0;

		_clickBlock = true;

		Time.timeScale = 1.0f;

		SetBackground();
	}
	
	void OnClick() {
		if ( _clickBlock ) {
			return;
		}
		
		_selectIndex++;
		
		SetBackground();

		if ( _selectIndex == 0 ) {
			Time.timeScale = 1.0f;
		}
		else if ( _selectIndex == 1 ) {
			Time.timeScale = 2.0f;
		}
	}
	
	/// <summary>
	/// Wraps the index to 0 past the list end: with two sprites, a click at index 1 gives 2, which
	/// wraps to 0 here before OnClick sets 1x.
	/// </summary>
	void SetBackground() {
		if ( _selectIndex >= _spriteList.Length ) {
			_selectIndex = 0;
		}
				
		_background.spriteName = _spriteList[ _selectIndex ];
	}
}
