/*
 * Clears lobby badge state on disable: the issue types are cleared only if the object stayed
 * enabled longer than IssueManager._issueConfirmedSec, timed by a coroutine that stops counting
 * past that limit, and the new-open state of _clearButtonType is reset unless it is MAX.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** @ingroup DGUI_CLASS
 * @class TotalIssueClear
 * @brief Issue / New Open state Clear.
 */
public class TotalIssueClear : MonoBehaviour {
	public IssueType[] _issueType;
	
	public LobbyButtonType _clearButtonType = LobbyButtonType.MAX;

	private void OnEnable() {
		StartCoroutine("StartCheckEnableTime");
	}
	
	private void OnDisable() {
		StopAllCoroutines();

		if(_issueType.Length != 0) {
			if(_enableTime > IssueManager._issueConfirmedSec) {
				IssueManager.AllClearNewState(_issueType);
			}
		}
		
		if(_clearButtonType != LobbyButtonType.MAX) {
			IssueManager.SetNewOpenState(_clearButtonType, 0);
		}
	}
	
	private void SetIssueType(IssueType[] _type) {
		_issueType = _type;
	}
	
	private float _enableTime;
	private IEnumerator StartCheckEnableTime() {
		_enableTime = 0;
		while(true) {
			_enableTime += Time.deltaTime;
			if(_enableTime > IssueManager._issueConfirmedSec) {
				yield break;
			}
			yield return null;
		}
	}
}
