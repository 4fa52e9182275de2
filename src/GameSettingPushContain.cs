/*
 * Shows either the single global push toggle or the pair of push and night-push toggles, depending
 * on AppLocaleData.IsGlobal, and points the advertise-push slot of the per-type button array at
 * whichever one is shown. Each active button then gets this object as its event target via
 * SendMessage. SelectButtonType flips a setting between 1 (on) and 0 (off) in
 * GameSettingManager.GameSettingData. SelectWindow asks the active buttons to refresh through
 * SetGameSettingButton.
 */
using UnityEngine;

//==========================================================================
//! @brief   푸시
//! @date    2014.09.30
//==========================================================================
public class GameSettingPushContain : MonoBehaviour {

	public GameObject _objectGlobalPushButton = null;
	public GameObject _objectPushButton = null;
	public GameObject _objectPushNightButton = null;

	public GameObject[] _objectSettingButtons = new GameObject[(int)GameSettingType.GST_MAX];
	
	void Awake() {
		if (AppLocaleData.IsGlobal ()) {
			_objectGlobalPushButton.SetActive (true);
			_objectPushButton.SetActive(false);
			_objectPushNightButton.SetActive(false);
			// This overwrites whatever the inspector assigned to this slot, so advertise-push
			// toggling goes to the button visible for this locale.
			_objectSettingButtons [(int)GameSettingType.GST_PUSH_ADVERTISE] = _objectGlobalPushButton;
		} else {
			_objectGlobalPushButton.SetActive (false);
			_objectPushButton.SetActive(true);
			_objectPushNightButton.SetActive(true);
			_objectSettingButtons [(int)GameSettingType.GST_PUSH_ADVERTISE] = _objectPushButton;
		}
		
		for (int i=0; i<(int)GameSettingType.GST_MAX; ++i) {
			// Empty slots and inactive buttons, such as the hidden locale variant, get no event
			// target.
			if(_objectSettingButtons[i] != null && _objectSettingButtons[i].activeInHierarchy) {
				_objectSettingButtons[i].SendMessage("SetEventTrigger", gameObject);
			}
		}

	}

	void OnDisable() {

		UnSelectWindow();
	}

	//---------------------------------------------------------------
	//! @details 	활성화된 설정 버튼들을 갱신
	//---------------------------------------------------------------
	private void SelectWindow() {

		for (int i=0; i<(int)GameSettingType.GST_MAX; ++i) {
			if(_objectSettingButtons[i] != null && _objectSettingButtons[i].activeInHierarchy) {
				_objectSettingButtons[i].SendMessage("SetGameSettingButton");
			}
		}
	}

	private void UnSelectWindow() {

	}

	//------------------------------------------------------------------------------
	//! @brief   푸시 버튼 타입 세팅
	//! @date    2014.09.30
	//------------------------------------------------------------------------------
	private void SelectButtonType(GameSettingType _type) {
		// For example, a setting that is currently on makes IsGameSettingStateByType true, so 0
		// (off) is stored; otherwise 1 is stored.
		int nState = 1;	//on
		if (GameSettingManager.GameSettingData.IsGameSettingStateByType(_type) == true) {
			nState = 0;	//off
		}
		GameSettingManager.GameSettingData.SetGameSettingInfoByType(_type, nState);

		if (_type == GameSettingType.GST_PUSH_ADVERTISE) {
			// Turning advertise push off also switches the night-push button off, but only when
			// that button is active.
			if (nState == 0 && _objectSettingButtons [(int)GameSettingType.GST_PUSH_AD_NIGHT].activeInHierarchy == true) {
				_objectSettingButtons [(int)GameSettingType.GST_PUSH_AD_NIGHT].SendMessage ("SetButton", false);
			}
		}
	}

}
