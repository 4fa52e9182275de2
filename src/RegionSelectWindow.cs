/*
 * Region picker window that tracks the region active when it opened and the pending pick from the
 * grid, with -1 meaning no pick. Connecting with a new region follows one of two paths. If an
 * event trigger is set and active, the region's IP data is checked through a web request and
 * applied when it completes. Otherwise the pick is saved, the screen fades out and level 1 loads.
 */
using UnityEngine;

public class RegionSelectWindow : MonoBehaviour {
	public GameObject		_objectGrid; //외부주입

	GameObject				_objectEventTrigger;
	int						_prevSelectRegion;
	int						_tempSelectRegion;

	void OnEnable() {
		// At level 5 the user's own stored pick is used; elsewhere the current selected region is
		// used.
		if(AppMonitor.instance.GetCurrentLevel() == 5) {
			_prevSelectRegion = AppLocaleData.GetUserSelectRegion();
		}
		else {
			_prevSelectRegion = AppLocaleData.GetSelectRegion();
		}

		SelectRegion(_prevSelectRegion);
		_objectGrid.SendMessage("StartPosition", GameUtil.ParseInt(0));
	}

	void OnDisable() {
		//씬 이동하면서 비활성화 할경우 무시
		if(LoadingManager.IsNotChangeLevel() == true) {
			return;
		}

		_objectGrid.SetActive(false);
	}

	public void OnClose() {
		//	게임옵션	&&	유저가 선택한 지역이 없음
		if(AppMonitor.instance.GetCurrentLevel() == 5 &&
			AppLocaleData.GetUserSelectRegion() == -1) {
			if(FindObjectManager.instance) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2801), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE,
																			string.Empty, string.Empty,
																			"GUI1*textbar_char1"));
			}
		}
		else {
			gameObject.SetActive(false);
		}
	}

	void SetEventTrigger(GameObject _object) {
		_objectEventTrigger = _object;
	}

	void SelectRegion(int _region) {
		_tempSelectRegion = _region;
		_objectGrid.SetActive(true);
		_objectGrid.SendMessage("SelectRegion", _tempSelectRegion);
	}

	public void OnClickConnect() {
		//선택된 지역이 없으면
		if(_tempSelectRegion == -1) {
			if(FindObjectManager.instance) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2801), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE,
																			string.Empty, string.Empty,
																			"GUI1*textbar_char1"));
			}

			return;
		}

		//선택하려는 지역이 이전과 같으면
		if(_tempSelectRegion == _prevSelectRegion) {
			OnClose();
			return;
		}
		
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			//국식유저 체크
			LocaleIPBasic		_basic	= AppLocaleData.GetIpBasicByGroupCode(_tempSelectRegion);
			if(_basic != null) {
				WebServerModule.instance.Request(new CheckPmangUsnRequest(_basic, gameObject, 
																		OnCompleteCheckBribevelUsn));	
			}
		} else {
			//유저 로컬 디비에 정보를 기록한다.
			//재갱신 되므로 마지막에 저장하여야 한다.,
			AppLocaleData.SetUserSelectRegion(_tempSelectRegion);

			//완료 콜백
			BlackScene.instance.SetFadeOut(OnCompleteFadeOut, 0.3f);
		}
	}

	//만약 Pmang하고 지역이 변경되어야 한다. 적용 해준다.
	void OnCompleteCheckBribevelUsn() {
		// Saves both the pick and the IP data for the current language before the trigger is told
		// to refresh and the window closes.
		AppLocaleData.SetUserSelectRegion(_tempSelectRegion);
		AppLocaleData.SetIPBasic(AppLocaleData.GetLanguegeTypeByBribevel(GameSettingManager.GameSettingData.GetLanguegeType()), _tempSelectRegion);

		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			_objectEventTrigger.SendMessage("UpdateRegion");
			OnClose();
		}
	}

	//국식 판문점
	void AlreadyId() {
		FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2814), gameObject, MsgBoxType.MSG_YESNO, 0, TextureAltasIndex.BATTLE_INDEX));
	}

	void OnMsgOk() {
		AppLocaleData.SetUserSelectRegion(_tempSelectRegion);
		BlackScene.instance.SetFadeOut(OnCompleteFadeOut, 0.3f);
	}

	void OnMsgX() {
	}

	void OnCompleteFadeOut() {
		LoadingManager.LoadLevelDirect(1, string.Empty);
	}
}
