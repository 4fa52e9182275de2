/*
 * Devil Castle friend window registered with the back button. Given a stage number counted from 1,
 * it passes the friend list for stage minus 1 to the list object.
 */
using UnityEngine;

public class DevilCastleFriendWindow : MonoBehaviour {
	public GameObject _objectFriendList;

	private void OnEnable() {
		BackButtonManager.OpenWindow(gameObject);
	}
	private void OnDisable() {
		BackButtonManager.CloseWindow(gameObject);
	}
	private void SetData(int _stage) {
		_objectFriendList.SendMessage("Initialize", FriendManager.GetFriendListByDevilCastleStage(_stage - 1));
	}
	public void OnClickClose() {
		OnClose();
	}
	private void OnClose() {
		gameObject.SetActive(false);
	}
}
