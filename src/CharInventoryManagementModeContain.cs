/*
 * Shows a hint text for the inventory management mode: the panel is hidden in normal mode, and
 * lock or favorite mode sets the matching localized text.
 */
using UnityEngine;

public class CharInventoryManagementModeContain : MonoBehaviour {

	public GameObject _objectInfoText;

	void SetInvenManagementType(int _managementType) {
		// Any mode not listed here, such as sell, leaves the text and the object's active state as
		// they were.
		switch((InvenManagementType)_managementType) {
		case InvenManagementType.IMT_NONE:
			gameObject.SetActive(false);
			break;

		case InvenManagementType.IMT_LOCK:
			_objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(659));
			break;

		case InvenManagementType.IMT_FAVORITE:
			_objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(658));
			break;
		}
	}
}
