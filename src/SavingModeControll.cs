/*
 * Detects idle time and opens the saving-mode screen, either on request or automatically. A
 * realtime coroutine adds one to _isAutoSavingMode each second, and Update resets it on any touch.
 * When the count reaches the _idleModeAuto value for the user's selected time index, the
 * saving-mode UI is put in auto mode. After a further _idleModeDelay seconds the UI is shown fully
 * and the loop ends. Pausing the app hides the UI and stops counting, and resuming restarts the
 * count from zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SavingModeControll : MonoBehaviour 
{
	private static SavingModeControll s_instance;

	GameObject _objectSaving = null;
	List<IdleTimeDataBasic> idleTimeDataBasicsList = null;

	private int _isAutoSavingMode = 0;

	UICamera _uicam;

	public static SavingModeControll instance
	{
		get {
			// Looks the component up once and caches it. If none exists, it logs and returns null,
			// so callers must check the result.
			if (null == s_instance) {
				s_instance = FindObjectOfType(typeof(SavingModeControll)) as SavingModeControll;
				if (null == s_instance) {
					GameUtil.Log ("IssueUpdateProc Fail to Get"); 
					return s_instance;
		}	}	return s_instance; }}
	private void Awake() 
	{
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
	}
	public void SetFirstAutoSavingMode(){
		if(idleTimeDataBasicsList == null){
			idleTimeDataBasicsList = IdleModeBasic.GetIdleTimeDataBasicList();
		}
		StartCoroutineAutoSavingMode();
	}

	public void StartCoroutineAutoSavingMode(){
		// Starting the coroutine by name is what lets StopCoroutine(string) stop it. Stopping it
		// first keeps only one counting loop alive.
		StopCoroutine("StartAutoSavingMode");
		StartCoroutine("StartAutoSavingMode");
	}

	void Update(){
		// A touch restarts the idle count even between the coroutine's one-second ticks.
		if(Input.touchCount > 0){
			_isAutoSavingMode = 0;
		}
	}

	public void OnClickSavingMode(){
		SavingModeInstantiate();
		StopCoroutine("StartAutoSavingMode");
	}

	void SavingModeInstantiate(){
		if (_objectSaving == null) {
			// The prefab is loaded once and parented under this DontDestroyOnLoad object, so it is
			// kept across scene loads along with it.
			_objectSaving = Instantiate( Resources.Load("Prefabs/SavingMode/UIRoot(SavingMode)", typeof( GameObject )) )as GameObject;
			Transform parent = _objectSaving.transform;
			parent.parent = gameObject.transform;
			parent.localScale = Vector3.one;
			parent.localPosition = Vector3.zero;

		}
		_objectSaving.SetActive(true);
		_objectSaving.SendMessage("ShowSavingMode");

	}

	IEnumerator StartAutoSavingMode(){
		_isAutoSavingMode = 0;
		while(true){
			yield return new WaitForSecondsRealtime(1f);
			// While a web view is open, the loop ends for good. It only runs again after
			// StartCoroutineAutoSavingMode or an app resume.
			if(WebViewManager.instance != null && WebViewManager.instance.IsWebView()){
				yield break;
			}
			_isAutoSavingMode = _isAutoSavingMode + 1;
			// The index bound check guards the list lookup. If auto idle is off or the list is
			// missing, the count just keeps rising.
			if(GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_AUTO_IDLEMODE) && idleTimeDataBasicsList != null && UserDataManager.UserData.GetIdleModeSelectTimeIndex() < idleTimeDataBasicsList.Count
			   && _isAutoSavingMode >= idleTimeDataBasicsList[UserDataManager.UserData.GetIdleModeSelectTimeIndex()]._idleModeAuto){
				SavingModeInstantiate();
				_objectSaving.SendMessage("SetAutoSavingMode", true);
				// Example: with _idleModeAuto 60 and _idleModeDelay 5, auto mode is signalled on
				// every tick from 60 onward, and the full screen appears at count 66.
				if(_isAutoSavingMode - idleTimeDataBasicsList[UserDataManager.UserData.GetIdleModeSelectTimeIndex()]._idleModeAuto > IdleModeBasic.GetIdleModeDataBasicList()._idleModeDelay){
					_objectSaving.SetActive(true);
					_objectSaving.SendMessage("SetAutoSavingMode", false);
					_objectSaving.SendMessage("ShowSavingMode");
					_isAutoSavingMode = 0;
					yield break;

				}
			}
		}

	}

	private void OnApplicationPause(bool pause)
	{
		if(pause){
			SetDisableSavingMode();
		}
		else{
			StopCoroutine("StartAutoSavingMode");
			StartCoroutine("StartAutoSavingMode");
		}

	}

	public void SetDisableSavingMode(){
		if(_objectSaving != null && _objectSaving.activeInHierarchy){
			_objectSaving.SetActive(false);

		}
		_isAutoSavingMode = 0;
		StopCoroutine("StartAutoSavingMode");	
	} 

	//세이빙모드에서 컨트롤추가
	public void CamOnSystem(){ 

		// Picks the UICamera whose object is named "Camera - 1 - GUI". If none matches, _uicam
		// keeps whatever an earlier call found.
		UICamera[] _ui = UICamera.list.ToArray();

		for (int i = 0; i < _ui.Length; ++i){		
			if(_ui[i].gameObject.name == "Camera - 1 - GUI"){
				_uicam = _ui[i].gameObject.GetSafeComponent<UICamera>();
				break;
			}
		}
		if ((bool)_uicam){
			_uicam.gameObject.SendMessage("ActiveObject");
		}
	}
}
