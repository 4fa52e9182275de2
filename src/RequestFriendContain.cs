/*
 * Shows the sent-requests tab: the count label stays hidden until the accept inventory request
 * returns, then the count is refreshed and the list sorted as Accept.
 */
using UnityEngine;

public class RequestFriendContain : MonoBehaviour {
	public UILabel _friendCount;
	public GameObject _friendInven;

	void SelectWindow(){
		_friendCount.gameObject.SetActive (false);
		WebServerModule.instance.Request(new FriendAcceptInvenRequest(UpdateRequestFriend));
	}

	void UpdateRequestFriend(){
		RenewalFriendCount ();

		_friendInven.SetActive(true);
		_friendInven.SendMessage("SelectSort" , FriendItemType.Accept );
	}

	void UnSelectWindow(){
		_friendInven.SetActive (false);
	}

	void RenewalFriendCount()
	{
		// The count shown is the size of the friend list, not the requests, against the friend
		// maximum; an empty list gives 0.
		int _fcount = 0;

		if(FriendManager.GetFriendsList().Count > 0 ) {
			_fcount = FriendManager.GetFriendsList ().Count;
		}

		string _friendCountString = LocalTextData.GetLocalText (1013);
		_friendCountString = _friendCountString.Replace("[1]", System.Convert.ToString( _fcount ) );
		_friendCountString = _friendCountString.Replace("[2]", System.Convert.ToString( FriendInfoData.Data._friendMaxFriend ) );
		_friendCount.text = _friendCountString;
		_friendCount.gameObject.SetActive (true);
	}

	public void AllRequestsCancelOnClick()
	{
		_friendInven.SendMessage ("AllCanleApply");
	}
}
