/*
 * Character slot in a Devil Castle deck. InitButton hides the icon and disables clicks.
 * SetCharIcon shows the icon for the character's costume and re-enables clicks. A click forwards
 * the stored battle data to the main window.
 */
using UnityEngine;

public class DevilCastleDeckCharIconButton : MonoBehaviour {
	public GameObject _objectCharIcon;
	public GameObject _objectMainWindow;
	private SimpleBattleData _simpleBattleData;

	private void InitButton() {
		_objectCharIcon.SetActive(false);
		gameObject.GetComponent<Collider>().enabled = false;
	}

	private void SetCharIcon(SimpleBattleData _charData) {
		_simpleBattleData = _charData;
		CharBasic charBasic = CharInfoData.GetCharBasicByCode(_simpleBattleData._code);


		// For an unknown code the method returns with the button as it was, so after InitButton it
		// stays hidden and unclickable, though the data is already stored.
		if (charBasic == null) return;

		_objectCharIcon.SetActive(true);
		_objectCharIcon.SendMessage("ChangeSpriteByPath", charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName);
		_objectCharIcon.SendMessage("MakePixelPerfect");
		_objectCharIcon.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		gameObject.GetComponent<Collider>().enabled = true;
	}

	public void OnIconClick() {
		_objectMainWindow.SendMessage("OnCharIconClick", _simpleBattleData);
	}
}
