/*
 * Shows a character icon from battle data as a button and passes that data to the main window when
 * clicked.
 */
using UnityEngine;

public class SimpleCharIconButton : MonoBehaviour
{
    public GameObject _objectCharIcon;
    public GameObject _objectMainWindow;
    public GameObject _objectBossEff;

    private SimpleBattleData _simpleBattleData = default;

    private void InitButton()
    {
        _objectCharIcon.SetActive(false);
        // The collider is turned off so a cleared button takes no clicks.
        this.gameObject.GetComponent<Collider>().enabled = false;
        if (_objectBossEff != null)
            _objectBossEff.SetActive(false);
    }

    private void SetMainWindow(GameObject _object)
    {
        _objectMainWindow = _object;
    }

    private void SetCharIcon(SimpleBattleData _charData)
    {
        _simpleBattleData = _charData;

        // If the character code does not resolve, the icon and collider stay as they were, while
        // the data is still stored for clicks.
        CharBasic basic = CharInfoData.GetCharBasicByCode(_simpleBattleData._code);
        if (basic == null)
            return;

        _objectCharIcon.SetActive(true);
        // The costume code is passed as the design index for the icon image.
        _objectCharIcon.SendMessage("ChangeSpriteByPath", basic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName);
        _objectCharIcon.SendMessage("MakePixelPerfect");
        _objectCharIcon.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
        this.gameObject.GetComponent<Collider>().enabled = true;
    }

    private void SetBossEffect(bool _isBoss)
    {
        _objectBossEff.SetActive(_isBoss);
    }

    public void OnIconClick()
    {
        if (_objectMainWindow == null)
            return;

        // Clicks are ignored until a main window is set, or while it is inactive.
        if (!_objectMainWindow.activeInHierarchy)
            return;

        _objectMainWindow.SendMessage("OnCharIconClick", _simpleBattleData);
    }
}
