/*
 * Drives the tab that lists incoming friend requests. SelectWindow hides the count label and the
 * list, then asks the server for the request inventory. The reply lands in
 * UpDateWaitForAcceptFriend, which redraws the count, shows the shared list grid sorted as Request
 * entries and clears the new-request flag. AllAcceptedOnClick forwards to that grid's
 * AllAcceptFriend.
 */
using UnityEngine;

public class AcceptFriendContain : MonoBehaviour
{
    public UILabel _friendCount;
    public GameObject _friendInven;

    private void SelectWindow()
    {
        _friendCount.gameObject.SetActive(false);
        if (_friendInven.activeSelf == true)
        {
            _friendInven.SetActive(false);
        }
        // The list is shown again only in the reply callback, so it never displays old entries
        // while the request is pending.
        WebServerModule.instance.Request(new FriendRequestInvenRequest(this.UpDateWaitForAcceptFriend));
    }

    private void UpDateWaitForAcceptFriend()
    {
        RenewalFriendCount();
        _friendInven.SetActive(true);
        _friendInven.SendMessage("SelectSort", FriendItemType.Request);
        IssueManager.ClearNewState(IssueType.IT_OTHER_REQUEST_FRIEND);
    }

    private void UnSelectWindow()
    {
        _friendInven.SetActive(false);
    }

    private void RenewalFriendCount()
    {
        int _myFriendCount = 0;
        if (FriendManager.GetFriendsList().Count > 0)
        {
            _myFriendCount = FriendManager.GetFriendsList().Count;
        }

        string _text = LocalTextData.GetLocalText(1013);
        // Fills the localized template: [1] becomes the current friend count and [2] the maximum,
        // so 12 friends of 30 puts 12 and 30 into the text.
        _text = _text.Replace("[1]", System.Convert.ToString(_myFriendCount));
        _text = _text.Replace("[2]", System.Convert.ToString(FriendInfoData.Data._friendMaxFriend));
        _friendCount.text = _text;
        _friendCount.gameObject.SetActive(true);
    }

    public void AllAcceptedOnClick()
    {
        _friendInven.SendMessage("AllAcceptFriend");
    }
}
