/*
 * Sets the lock button's title text and sprite from an inventory character's lock state.
 */
using UnityEngine;

public class ManagerInvenLockButton : MonoBehaviour
{
    public GameObject _objectTitle;
    public GameObject _objectSprite;

    public string _strLock = "inventoryicon_5";
    public string _strUnLock = "inventoryicon_12";

    void SetLockButtonCharInvenBasic( CharInvenBasic _invenBasic )
    {
        // A locked character shows the _strUnLock sprite with text 10172. An unlocked one shows
        // the _strLock sprite with text 1262.
        if(_invenBasic.IsLock())
        {
            _objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(10172));
            _objectSprite.SendMessage("ChangeSpriteByName", _strUnLock);
        }
        else
        {
            _objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(1262));
            _objectSprite.SendMessage("ChangeSpriteByName", _strLock);
        }
        // Resizes the sprite after the swap, because the two icons can differ in size.
        _objectSprite.SendMessage("MakePixelPerfect");
    }
}
