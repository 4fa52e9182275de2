/*
 * Shows the current territory owner's name, or NoName when the owner ID is null or empty, and
 * requests the owner's info card on click. SetInfo makes the name and the button visible before
 * setting the text, then sends Sort to this object.
 */
using UnityEngine;

public class TerritoryLootingUserInfo : MonoBehaviour {

    public GameObject _objectEnemyName;
    public GameObject _objectInfoButton;

    public void OnClickInfo() {
        base.gameObject.SendMessage("ShowPlayerInfoCard", TerritorialManager.CurrentOwnerIndex);
    }

    private void SetInfo() {
        SetActiveObject(true);

        if(string.IsNullOrEmpty(TerritorialManager.CurrentOwnerID))
            _objectEnemyName.SendMessage("SetText", "NoName");
        else
            _objectEnemyName.SendMessage("SetText", TerritorialManager.CurrentOwnerID);
        
        base.gameObject.SendMessage("Sort");    
    }

    private void SetActiveObject(bool _isEnable) {
        _objectEnemyName.SetActive(_isEnable);
        _objectInfoButton.SetActive(_isEnable);
    }
}
