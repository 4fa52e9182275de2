/*
 * Sends a party raid refresh request when no cooldown is left, and otherwise shows a message box.
 * When the request completes, the cooldown is loaded from PartyRaidData and a coroutine counts it
 * down once per second on the button label, then puts back the default label at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class BattleReadyExtendPartyRaidRefresh : MonoBehaviour {

	public GameObject _objectBattleReadyExtendWindow;
	public GameObject _objectRefreshButtonText;

	int _coolTimeSeconds;

	public void OnClickPartyRaidRefresh() {
		if(_coolTimeSeconds > 0) {
			// 가능하지 않습니다.
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2200), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		} else {
			WebServerModule.instance.Request( new PartyRaidRefreshRequest( _objectBattleReadyExtendWindow, new WebRequestBasic.RequestCompleteDelegate( OnCompleteRefreshRequest ) ) );
		}
	}

	void OnCompleteRefreshRequest() {
		_coolTimeSeconds = PartyRaidData.Data._battleRefreshCoolTime;
		SetRefreshCoolTime();
	}

	void SetRefreshCoolTime() {   
		// Stopping by the same name first keeps a restart from leaving two countdowns running
		// against the same counter.
		StopCoroutine("ProcessRefreshCoolTime");
		StartCoroutine("ProcessRefreshCoolTime");   
	}  
	
	IEnumerator ProcessRefreshCoolTime() { 

		StringBuilder _sb = new StringBuilder();
		
		// For example, a cooldown of 3 shows 3, 2 and 1 one second apart, then the default text. A
		// cooldown of 0 goes straight to the default text.
		while(_coolTimeSeconds > 0) {   
			
			_sb.Length = 0;
			_sb.Append(_coolTimeSeconds.ToString()).Append(LocalTextData.GetLocalText(8));
			_objectRefreshButtonText.SendMessage("SetText", _sb.ToString() );
			
			yield return new WaitForSeconds(1); // 1초후
			
			_coolTimeSeconds--;
		}
		
		_objectRefreshButtonText.SendMessage("SetText", LocalTextData.GetLocalText(6519) );
	}
}
