/*
 * Fills the friendly-match window from the friend list: a non-empty list shows the grid set to the
 * friend type, otherwise only the empty message is shown.
 */
using UnityEngine;

public class ArenaFriendlyMatchFriendContain : MonoBehaviour {
    public GameObject _objectGrid;
    public GameObject _objectEmptyMessage;
    
    void SelectWindow() {
        if(FriendManager.GetFriendsList().Count > 0) {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetArenaFriendlyMatchType", ArenaFriendlyMatchType.AFMT_FRIEND);
            
            _objectEmptyMessage.SetActive(false);
        }
        else {
            _objectGrid.SetActive(false);
            
            _objectEmptyMessage.SetActive(true);
        }
    }

    void UnSelectWindow() {
        
    }
}
