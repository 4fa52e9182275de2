/*
 * Manages the my-friends tab: SelectWindow hides the list, requests the friend inventory, and the
 * UpdateFriend callback shows either the sorted list with its count or an empty message. Sort
 * buttons change FriendManager's shared sort type and direction, then re-sort the list if it is
 * visible.
 */
using UnityEngine;


public class MyFriendListContain : MonoBehaviour {
	public GameObject _friendInven;
	public GameObject _nullLabel;
	public GameObject _childGUI;
	public UILabel _friendCount;

	public GameObject[] _objectSortButtonList;

	int _fcount;

	public void AllGiftOnClick()
	{
		_friendInven.SendMessage ("AllGiftMyFriends");
	}

	void SelectWindow(){
		UnSelectWindow ();

		// The list stays hidden until the server answers and UpdateFriend runs.
		WebServerModule.instance.Request(new FriendInvenRequest(UpdateFriend));
	}

	void UpdateFriend(){
		bool _state = FriendCount ();
		if (_state) {
			EnableFriendInvenGrid(true);
			_childGUI.SetActive (true);
			RenewalFriendCount ();

			// The new-friend issue is cleared only when at least one friend exists.
			IssueManager.ClearNewState(IssueType.IT_NEW_ADD_FRIEND);
		} else {
			EnableFriendInvenGrid(false);
			_childGUI.SetActive (false);
		}
	}

	void UnSelectWindow(){
		if (_nullLabel.activeSelf) {
			_nullLabel.SetActive (false);
		}

		_friendInven.SetActive (false);
	}

	void EnableFriendInvenGrid(bool _state){
		if (_state) {
			_nullLabel.SetActive (false);

			_friendInven.SetActive (true);
			_friendInven.SendMessage ("SelectSort",FriendItemType.My);

			int newFriendCount = FriendManager.GetNewFriendCount();

			// New friends trigger a notice with their count, shown only if FindObjectManager
			// exists; the accept list is updated and new flags cleared either way.
			if(newFriendCount > 0) {
				if(FindObjectManager.instance)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(newFriendCount +" "+LocalTextData.GetLocalText(1324), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty,"GUI1*textbar_char1"));

				FriendManager.UpdateAcceptFriendList();
				FriendManager.AllClearFriendNewState();
			}
		} else {
			_friendInven.SetActive (false);

			_nullLabel.SetActive (true);

			_nullLabel.SendMessage("SetText", LocalTextData.GetLocalText(1019) );
		}
	}

	bool FriendCount() {
		_fcount = FriendManager.GetFriendsList ().Count;
		if (_fcount == 0) {
			GameUtil.Log ("MyFriendListContain : FriendManager.GetFriendsList Count is 0");
			return false;
		}

		return true;
	}

	void RenewalFriendCount()
	{
		int _fcount = 0;

		_fcount = FriendManager.GetFriendsList ().Count;

		string _friendCountString = LocalTextData.GetLocalText (1013);
		// Fills the local text's placeholders: 12 friends and a maximum of 50 put 12 at [1] and 50
		// at [2].
		_friendCountString = _friendCountString.Replace("[1]", System.Convert.ToString( _fcount ) );
		_friendCountString = _friendCountString.Replace("[2]", System.Convert.ToString( FriendInfoData.Data._friendMaxFriend ) );
		_friendCount.text = _friendCountString;
	}

	void OnClickSortTypeButton( int _sortType )
	{
		// Clicking the current sort type flips the direction; a new type always starts descending.
		if (FriendManager.MyFriendSortType == _sortType) {
			FriendManager.MyFriendSortDescending = !FriendManager.MyFriendSortDescending;
		} else {
			FriendManager.MyFriendSortType = _sortType ;
			FriendManager.MyFriendSortDescending = true;
		}

		UpdateSortButtonList ();

		if (_friendInven.activeInHierarchy) {
			_friendInven.SendMessage ("SelectSort",FriendItemType.My);
		}
	}

	void UpdateSortButtonList(){
		for (int i = 0, imax = _objectSortButtonList.Length; i < imax; i++) {
			_objectSortButtonList[i].SendMessage("SetSelectSortButton" , FriendManager.MyFriendSortType);
			_objectSortButtonList[i].SendMessage("SetSortDecending" , FriendManager.MyFriendSortDescending);
		}
	}
}
