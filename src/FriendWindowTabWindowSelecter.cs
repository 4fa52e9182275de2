/*
 * Opens the friend window one frame after enabling, on the search tab when the friend list is
 * empty and on the friends tab otherwise. It remembers the chosen index so SelectLastTab can
 * reselect it, and clears find-by-ID results on disable.
 */
using UnityEngine;
using System.Collections;

public class FriendWindowTabWindowSelecter : MonoBehaviour {

	enum TabType{
		TT_FRIEND = 0,
		TT_SEARCH,
	}

	public GameObject _objectTabWindow;

	int _currentSelectIndex;

	void OnEnable () {
		StartCoroutine( "EnableComplete");
	}
		

	/// <summary>
	/// Tab selections are cleared only while the tab window is active; then this object hides.
	/// </summary>
	public void OnClose()
	{
		if (_objectTabWindow.activeInHierarchy) {
			_objectTabWindow.SendMessage("AllUnSelectProcess");
		}

		gameObject.SetActive (false);
	}

	void OnDisable(){
		if (FriendManager.IsFindFriendByID ()) {
			FriendManager.ClearFindFriendList ();
		}
	}

	IEnumerator EnableComplete()
	{
		yield return null ;

		if (FriendManager.GetFriendsList ().Count == 0) {
			_currentSelectIndex = (int)TabType.TT_SEARCH;
		} else {
			_currentSelectIndex = (int)TabType.TT_FRIEND;
		}

		SelectTabIndex (_currentSelectIndex);
	}

	void SelectTabIndex(int _index){
		StopAllCoroutines ();
		_objectTabWindow.SendMessage ("OnFixedSelect", _index);
	}

	void SelectLastTab(){
		SelectTabIndex (_currentSelectIndex);
	}


	void CurrentSelectIndex(int _index){
		_currentSelectIndex = _index;
	}
}
