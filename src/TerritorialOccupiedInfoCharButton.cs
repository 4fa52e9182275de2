/*
 * A single deck-slot button in the occupied popup. InitButton hides the icon and turns off the
 * collider. SetCharIcon fills the icon from the character's costume design and turns clicking back
 * on. A click sends the stored data back to the main window.
 */
using UnityEngine;

public class TerritorialOccupiedInfoCharButton : MonoBehaviour
{
    public GameObject _objectCharIcon;
    public GameObject _objectMainWindow;

    SimpleBattleData _simpleBattleData = default;

    void InitButton()
    {
        _objectCharIcon.SetActive(false);
        gameObject.GetComponent<Collider>().enabled = false;
    }

    void SetCharIcon(SimpleBattleData _charData)
    {
        _simpleBattleData = _charData;

        CharBasic charBasic = CharInfoData.GetCharBasicByCode(_simpleBattleData._code);
        // An unknown character code leaves the button reset and unclickable.
        if (charBasic == null)
            return;

        _objectCharIcon.SetActive(true);
        _objectCharIcon.SendMessage("ChangeSpriteByPath", charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName);
        _objectCharIcon.SendMessage("MakePixelPerfect");
        _objectCharIcon.transform.localScale = new Vector3(0.9f, 0.9f, 1f);

        gameObject.GetComponent<Collider>().enabled = true;
    }

    public void OnIconClick()
    {
        _objectMainWindow.SendMessage("OnCharIconClick", _simpleBattleData);
    }
}
