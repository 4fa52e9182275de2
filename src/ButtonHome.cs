/*
 * Opens a yes/no box on click and stops game time while it is up; yes restores the saved time
 * scale, fades to black and then loads a level asynchronously, no only restores time.
 */
using UnityEngine;

public class ButtonHome : MonoBehaviour {
	public GameObject _objectMsgBox;

	void OnClick() {
		int _str;

		if(BattlePlayManager.IsTerritorialHistory()){
			_str = 2017;
		}else{
			_str = 33;
		}

		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( LocalTextData.GetLocalText( _str ), gameObject, MsgBoxType.MSG_YESNO, 0, 2167, 1693 ) );

		_prevTimescale = Time.timeScale;
		Time.timeScale = 0.0f;
	}

	float _prevTimescale;

	void OnMsgOk() {
		Time.timeScale = _prevTimescale;

		BlackScene.instance.SetFadeIn( LoadLobbyScene );
	}

	void LoadLobbyScene() {
		LoadingManager.LoadLevelAsync(6, string.Empty);
	}

	void OnMsgX() {
		Time.timeScale = _prevTimescale;
	}
}
