/*
 * Opens the number keypad. GetObjectKeyboard loads the keypad window prefab under the Modals
 * object. SetNumberKeyBoardData activates it and passes it the trigger object, target label,
 * limit, callback method name, keyboard type and popup type through SendMessage.
 */
using UnityEngine;

// 사용 시에 오브젝트의 경로가 맞지 않으면 rename 해줄 것
public static class NumberKeyBoardManager
{
    public static GameObject GetObjectKeyboard(GameObject _objectTrriger, UILabel _viewCountLabel, int _maxCount,string _methodName, NumberKeyboardType _keyboardType, KeyBoardPopUpWindow _keyBoardPopUpWindow = KeyBoardPopUpWindow.KBPUW_NONE)
    {
        GameObject _keyPad = null;

        if(FindObjectManager.instance != null)
        {
            // Returns null when the prefab cannot be loaded, without configuring anything.
            _keyPad = FindObjectManager.instance.ObjectResourcesLoad("Prefabs/NumberKeyPad/NumberKeyPad - Window", FindObjectManager.instance.GetObject("Modals"));
            if(_keyPad == null)
            {
                return null;
            }
        }
        
        SetNumberKeyBoardData(_keyPad, _objectTrriger, _viewCountLabel, _maxCount, _methodName, _keyboardType, _keyBoardPopUpWindow);
        return _keyPad;
    }

    public static void SetNumberKeyBoardData(GameObject _objectKeyPad, GameObject _objectTrriger, UILabel _viewCountLabel, int _maxCount, string _methodName, NumberKeyboardType _keyboardType, KeyBoardPopUpWindow _keyBoardPopUpWindow = KeyBoardPopUpWindow.KBPUW_NONE)
    {
        // The keypad is activated first because Unity does not deliver SendMessage to inactive
        // objects.
        _objectKeyPad.SetActive(true);
            _objectKeyPad.SendMessage("SetObjectTrigger", _objectTrriger);
            _objectKeyPad.SendMessage("SetViewLabel", _viewCountLabel);
            // The limit must arrive before the popup type, since the count popup's title is built
            // from it.
            _objectKeyPad.SendMessage("SetMaxCount", _maxCount);
            _objectKeyPad.SendMessage("SetObjectTriggerMethod", _methodName);
            _objectKeyPad.SendMessage("SetKeyBoardType", _keyboardType);
            _objectKeyPad.SendMessage("SetKeyBoardPopUpType", _keyBoardPopUpWindow);
    }
}
