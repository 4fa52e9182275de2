/*
 * Shows the result effect for soul item growth. It moves the grow window off screen, shows the
 * effect object for the grow type and sends it the data. On close it brings the window back and
 * notifies the registered event trigger. Effects are created once per type from Resources and
 * cached, and each gets this object as its event trigger so it can call OnCloseGrowEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulItemGrowEffectWindow : MonoBehaviour
{
	public GameObject	_objectSoulItemGrowWindow;		// SoulItemGrow 초기 화면 	
	public Transform	_effectParent;					// 각각의 Effect들의 부모
	public Transform	_subEffectParent;				// 버튼들이 부착될 보조용
	public string[]		_effectPrefabsName = new string[(int)GrowType.GT_SIZE];		// Effect Prefabs의 Path 목록 

	private GameObject		_growEffect;
	private GameObject		_eventTrigger;
	private SoulItemGrowEffectWindowData	_data;
	private GameObject[]					_objectEffect = new GameObject[(int)GrowType.GT_SIZE];

	void SetEventTrigger(GameObject _object){
		_eventTrigger = _object;
	}

	void OnEnable(){
		BackButtonManager.OpenWindow( this.gameObject);
	}

	void OnDisable(){
		// When IsNotChangeLevel returns true, this returns before both the effect hiding and the
		// back-button close.
		if(LoadingManager.IsNotChangeLevel()) return;
		for(int i=0; i<(int)GrowType.GT_SIZE; ++i){
			if(_objectEffect[i] == null) continue;
			_objectEffect[i].SetActive(false);
		}	

		BackButtonManager.CloseWindow(this.gameObject);
	}

	// SoulItemGrow
	void SetGrowEffectWindow( SoulItemGrowEffectWindowData _windowData)
	{
		_data = _windowData;
		_objectSoulItemGrowWindow.SendMessage("MoveScreenOut");
		_growEffect = GetEffectPrefabs( _data.GetGrowWindowType());
		_growEffect.SetActive(true);
		_growEffect.SendMessage("SetEffect", _data);
	}
	
	// 성장에서 Levelup 후
	void SetGrowLevelupEffectWindow(List<SoulItemGrowthUpRequestData> _growthUpRequestDataList)
	{
		_data = null;
		_objectSoulItemGrowWindow.SendMessage("MoveScreenOut");
		_growEffect = GetEffectPrefabs( (int)GrowType.GT_GROW_SOULITEM);
		_growEffect.SetActive(true);
		_growEffect.SendMessage("SetEffect", _growthUpRequestDataList);
	}

	GameObject	GetEffectPrefabs(int _type)
	{
		// Reuses the cached instance if there is one. Otherwise it loads the prefab named for this
		// type and parents it at the origin of _effectParent with unit scale. An empty name
		// returns null and caches nothing.
		if(_objectEffect[_type] == null) {
			if( string.IsNullOrEmpty(_effectPrefabsName[_type])) return null;
			
			_objectEffect[_type] = (GameObject)Instantiate((Resources.Load("Prefabs/Effect/"+_effectPrefabsName[_type], typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity);
			_objectEffect[_type].transform.parent = _effectParent;
			_objectEffect[_type].transform.localPosition = Vector3.zero;
			_objectEffect[_type].transform.localScale = Vector3.one;
			_objectEffect[_type].SendMessage("SetEventTrigger", this.gameObject);
		}
		return _objectEffect[_type];
	}

	void OnClose(){
		// Only the two Set methods assign _growEffect, so one of them must run before OnClose.
		if (_growEffect.activeSelf)
			_growEffect.SendMessage("OnClose");
	}

	// GrowEffectResult에서 OnClose Event 호출
	void OnCloseGrowEffect(){
		_objectSoulItemGrowWindow.SendMessage("MoveScreenIn");
		// Deactivating here runs OnDisable before the trigger is told the effect has finished.
		this.gameObject.SetActive(false);
		if(_eventTrigger != null){
			_eventTrigger.SendMessage("OnCompleteGrowEffect");
		}
	}
	
}
