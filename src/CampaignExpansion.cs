/*
 * Shows the campaign expansion screen and opens the chapter view for a clicked chapter. OnEnable
 * restarts EnableEvent, which waits 0.3 s, shows the interface and starts a 0.3 s fade-out.
 * OnDisable hides both panels and stops the coroutine, so a pending show cannot fire after the
 * screen closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CampaignExpansion : MonoBehaviour {

	public GameObject _objectInterface;
	public GameObject _objectMsgBox;
	public GameObject _objectChapterList;
	public GameObject _objectMainInfo;
	public GameObject _objectChapterGUI;
	
	void SelectTabIndex ( int _index ) {
	
	}
	
	void SelectLastTab () {

	}
	
	private void CurrentSelectIndex ( int _index ) {
		
	}
	
	private void OnEnable () {
		// Stopping first keeps repeated enables from queuing several delayed shows.
		StopAllCoroutines();
		StartCoroutine("EnableEvent");
	}
	
	void OnDisable () {	
		_objectInterface.SetActive(false);
		_objectChapterGUI.SetActive(false);
		StopAllCoroutines();
	}
	
	IEnumerator EnableEvent () {
		yield return new WaitForSeconds(0.3f);
		_objectInterface.SetActive(true);
		BlackScene.instance.SetFadeOut(null, 0.3f);
	}
	
	void OnItemClick(CampaignModeChapterBasic _chapterBasic)
	{
		_objectChapterGUI.SetActive(true);
		_objectChapterGUI.SendMessage("OnSelectChapter", _chapterBasic._index );	
	}
}
