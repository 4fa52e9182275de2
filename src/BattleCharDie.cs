/*
 * Handles the ways a battle character leaves the field. It toggles its shadow and two object
 * groups, and sends effect, bone and sound messages to components on the same GameObject.
 * SetBattleCharData shows everything again so the object can be reused. SetDirectDie, used by
 * deck-out and battle-ready death, hides everything at once. SetDie and SetEscapeDie first run
 * SetDefaultDie, which hides the before group only when there is no die animation and hides the
 * after group 0.8 seconds later through AfterProcess.
 */
using UnityEngine;
using System.Collections;

public class BattleCharDie : MonoBehaviour {

	public GameObject[] _objectBeforeHide;
	public GameObject[] _objectAfterHide;
	public GameObject _objectShadow;
	public string _strBattleReadyDeathEffect;
	
	private BattleCharData _battleCharData;
	
	void OnDestory(){
		StopAllCoroutines();
	}
	
	void OnDisable(){
		StopAllCoroutines();
	}
	
	// BattleChar에서 날아오는 메시지 처리
	// Type 처리에 대한 함수가 불린다. 
		
	void SetBattleCharData(BattleCharData _charData){
		_battleCharData = _charData;
		
		for (int i = 0, max = _objectBeforeHide.Length; i < max; ++i){
			_objectBeforeHide[i].SetActive(true);
		}
		for (int i = 0, max = _objectAfterHide.Length; i < max; ++i){
			_objectAfterHide[i].SetActive(true);
		}
		
		_objectShadow.SetActive(true);
	}
	
	void SetDeckOut(){
		
		SetDirectDie();
		
	}
	

	void SetDirectDie(){
		_objectShadow.SetActive(false);
		
		for (int i = 0, max = _objectBeforeHide.Length; i < max; ++i){
			_objectBeforeHide[i].SetActive(false);
		}
		for (int i = 0, max = _objectAfterHide.Length; i < max; ++i){
			 _objectAfterHide[i].SetActive(false);
		}
		
		gameObject.SendMessage("DestroyIdleEffect");
	}

	
	void SetDefaultDie(){
		
		// Without character data only the shadow is hidden; no delayed hide is scheduled, so the
		// after group stays visible.
		if (_battleCharData == null || _battleCharData.GetChar() == null){
			_objectShadow.SetActive(false);
			return;
		}
		
		CharBasic _charBasic = _battleCharData.GetChar();
		
		if (_charBasic == null){
			return;
		}
		
		// A null, empty or "none" die animation means nothing plays, so the before group is hidden
		// now instead of waiting.
		if (string.IsNullOrEmpty(_battleCharData.GetCharDesignBasic()._dieAnim) ||
		_battleCharData.GetCharDesignBasic()._dieAnim.CompareTo("none") == 0){
			
			
			for (int i = 0, max = _objectBeforeHide.Length; i < max; ++i){
				_objectBeforeHide[i].SetActive(false);
			}
		}
		
		gameObject.SendMessage("DestroyIdleEffect");

		// Stopping first means a repeated death restarts the 0.8-second delay rather than running
		// two.
		StopAllCoroutines();
		StartCoroutine("AfterProcess", 0.8f);

	}
	
	
	
	void SetBattleReadyDie(){
		SetDirectDie();
		gameObject.SendMessage("CreateEffect", _strBattleReadyDeathEffect);
	}
	
	void SetDie(){
		
		SetDefaultDie();
		
		// SetDefaultDie may return before its own checks finish, so the data is checked again here
		// before design fields are read.
		if (_battleCharData == null){
			return;
		}
		
		CharBasic _charBasic = _battleCharData.GetChar();
		if (_charBasic == null){
			return;
		}
		
		gameObject.SendMessage("CreateEffect", _battleCharData.GetCharDesignBasic()._dieEffect);
		gameObject.SendMessage("SetBoneDie");
		
		gameObject.SendMessage("PlayDieSound");
		
	}
	

	
	void SetEscapeDie(){
		
		SetDefaultDie();
		
		if (_battleCharData == null){
			return;
		}
		
		CharBasic _charBasic = _battleCharData.GetChar();
		if (_charBasic == null){
			return;
		}
		
		gameObject.SendMessage("CreateEffect", _battleCharData.GetCharDesignBasic()._escapeEffect);
		gameObject.SendMessage("SetPlayAnim", _battleCharData.GetCharDesignBasic()._escapeAnim);

		gameObject.SendMessage("PlayEscapeSound");

	}
	
	IEnumerator AfterProcess(float _seconds){
		yield return new WaitForSeconds(_seconds);
		
		for (int i = 0, max = _objectAfterHide.Length; i < max; ++i){
			_objectAfterHide[i].SetActive(false);
		}
		
		gameObject.SendMessage("DieToEffectDestory");
	}
}
