/*
 * Toggles pause: a zero time scale counts as paused, so a click restores the saved scale and hides
 * the window; otherwise it saves the scale, shows the window and sets zero.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour {
	public GameObject _objectPauseWindow;

	private float _prevTimeScale;
	
	void Start() {
		_prevTimeScale = Time.timeScale;
	}

	public void OnClick() {
		if ( Time.timeScale == 0.0f ) {
			Time.timeScale = _prevTimeScale;

			_objectPauseWindow.SetActive( false );
		} else {
			_objectPauseWindow.SetActive( true );

			_prevTimeScale = Time.timeScale;

			Time.timeScale = 0.0f;
		}
	}
}
