/*
 * While enabled, shows local text 1805 with "@" replaced by the integer arena state time. The text
 * is refreshed each frame, but only when that integer changes, and disabling the object stops the
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class BattleReadyExtendArenaDelayPopup : MonoBehaviour
{
	public GameObject _objectDelayText;
	
	void OnEnable ()
	{
		_objectDelayText.SendMessage("SetText", LocalTextData.GetLocalText(1805).Replace("@",((int)ArenaBattleManager.instance.GetStateMilliSeconds()).ToString() ) );
		StartCoroutine("ProcessArenaTimeText");
		
	}
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	IEnumerator ProcessArenaTimeText() {
		// Starting at -1 forces the text to be written on the first pass.
		int _seconds = -1;
		while (true) {
			if (_seconds != (int)ArenaBattleManager.instance.GetStateMilliSeconds() ) {
				_seconds = (int)ArenaBattleManager.instance.GetStateMilliSeconds();
				
				_objectDelayText.SendMessage("SetText", LocalTextData.GetLocalText(1805).Replace("@",_seconds.ToString()));
			}
			yield return null;
		}
	}
}
