/*
 * Shows the disabled marker only when the character data reported disabled mode at the last
 * SetBattleCharData call. Hide requests, deck-out and disabling the component always turn it off,
 * and disabling also clears the flag.
 */
using UnityEngine;

public class BattleCharDisabled : MonoBehaviour {

	public GameObject _objectDisabled;
	
	private BattleCharData _battleCharData;
	private bool _isDisabled;
	
	void OnDisable(){
		_isDisabled = false;
		_objectDisabled.SetActive(false);
	}
	
	// BattleChar에서 날아오는 메시지 처리
	// Type 처리에 대한 함수가 불린다. 
	
	void SetDeckOut(){
		SetCharDisabledHide();
	}
	
	void SetBattleCharData(BattleCharData _battleCharData){
		this._battleCharData = _battleCharData;
		_isDisabled = this._battleCharData.IsModeDisabled();
	}
	
	void SetCharDisabledShow(){
		_objectDisabled.SetActive(_isDisabled);
	}
	
	void SetCharDisabledHide(){
		_objectDisabled.SetActive(false);
	}
		
}
