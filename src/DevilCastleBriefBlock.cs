/*
 * Briefing overlay registered with the back button; closing it tells the item list to skip the
 * briefing, then hides itself.
 */
using UnityEngine;

public class DevilCastleBriefBlock : MonoBehaviour {
	public GameObject _objectItemList;
	private void OnEnable() {
		BackButtonManager.OpenWindow(gameObject);	
	}
	private void OnDisable() {	
		BackButtonManager.CloseWindow(gameObject);
	}
	private void OnClose() {
		_objectItemList.SendMessage("OnBriefingSkip");
		gameObject.SetActive(false);
	}
}
