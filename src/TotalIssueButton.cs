/*
 * Drives the badges on one lobby button from IssueManager. Enabling starts two polls: one
 * refreshes the new, issue, time-open and background objects every second from the active issue
 * list, the other shows the new-open marker for _buttonType until it stops being new and then
 * ends. Disabling stops both, except during application quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** @ingroup DGUI_CLASS
 * @class TotalIssueButton
 * @brief Issue / New Open state Button.
 */
public class TotalIssueButton : MonoBehaviour {
	public GameObject _objectNew;

	public GameObject _objectIssue;

	public GameObject _objectBackground;

	public GameObject _objectNewOpen;
	
	public GameObject _objectTimeOpen;

	public IssueType[] _issueType;
	
	public LobbyButtonType _buttonType;

	/// <summary>
	/// Set on quit so OnDisable skips stopping coroutines while the application shuts down.
	/// </summary>
	private bool _isApplicationQuit;

	private void OnApplicationQuit() {
		_isApplicationQuit = true;
	}

	private void OnEnable() {
		StartIssueCheck();
	}
	
	private void OnDisable() {
		if(_isApplicationQuit) {
			return;
		}
		
		StopAllCoroutines();
	}

	/**	IssueCheck Start. @~korean
	 *	@brief	IssueCheck Start. @~
	 */
	private void StartIssueCheck() {
		StartCoroutine("CheckIssueProcess");

		StartCoroutine("CheckNewMenuProcess");
	}
	
	/**	IssueCheck Stop. @~korean
	 *	@brief	IssueCheck Stop. @~
	 */
	private void StopIssueCheck() {
		StopAllCoroutines();
		_objectIssue.SetActive(false);
	}

	private IEnumerator CheckIssueProcess() {
		// With no issue types the poll ends at once and the badges keep their current state.
		if(_issueType.Length == 0) {
			yield break;
		}

		while(true) {
			SetActiveIssueType(IssueManager.IssueActiveTypeList(_issueType));
			yield return new WaitForSeconds(1);
		}
	}
	
  	private void IssueCheckOnce() {
	   	if(_issueType.Length == 0) {
			return;
		}
		SetActiveIssueType(IssueManager.IssueActiveTypeList(_issueType));
   }
	
	/**	@param _list
	 */
	private void SetActiveIssueType(List<int> _list) {
		// List values map to badges: 1 new, 0 issue, 2 time open, 3 background; unassigned objects
		// are skipped.
		if(_objectNew != null) {
			_objectNew.SetActive(_list.Contains(1));
		}
		if(_objectIssue != null) {
			_objectIssue.SetActive(_list.Contains(0));
		}
		if(_objectTimeOpen != null) {
			_objectTimeOpen.SetActive(_list.Contains(2));
		}
		if(_objectBackground != null) {
			_objectBackground.SetActive(_list.Contains(3));
		}

	}

	/**	New Open Menu Check @~korean
	 *	@brief	New Open Menu Check @~
	 */
	private IEnumerator CheckNewMenuProcess() {
		// MAX marks a button with no new-menu tracking.
		if(_buttonType == LobbyButtonType.MAX) {
			yield break;
		}

		while(true) {
			bool _isActive = IssueManager.IsNewOpenMenu(_buttonType);
			SetNewMenuState(_isActive);
			// Once the menu is no longer new, the marker is hidden and polling ends for this
			// enable.
			if(_isActive) {
				yield return new WaitForSeconds(1);
			}
			else {
				yield break;
			}
		}
	}
	
	/**	@brief	New Open point SetActive(_isActive)
	 *	@param _isActive
	 */
	private void SetNewMenuState(bool _isActive) {
		if(_objectNewOpen != null) {
			_objectNewOpen.SetActive(_isActive);
		}
	}
	
	private void SetIssueType(IssueType _type) {
		if(_issueType.Length <= 0)
			return;
		
		// Only the first type is replaced; the running poll picks it up on its next pass.
		_issueType[0] = _type;
	}
}
