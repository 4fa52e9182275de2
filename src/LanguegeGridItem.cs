/*
 * A language list entry that shows its language's title. When clicked, it asks for a yes/no
 * confirmation unless its language is already current. On OK it sends SelectLanguegeType with its
 * type to the object given through SetEventTrigger.
 */
using UnityEngine;

public class LanguegeGridItem : MonoBehaviour {
    public UILabel _title = null;
    
    GameObject _eventTriggerObject;
    LanguegeType _type = LanguegeType.AL_NONE;

    void SetEventTrigger(GameObject _object) {
        _eventTriggerObject = _object;
    }

    void SetLanguegeItem(LanguegeType _lType) {
        _type = _lType;

        _title.text = AppLocaleData.GetLocaleTitleText(_lType);

    }

    public void OnClickSelectLangege() {
        if (GameSettingManager.GameSettingData.GetLanguegeType() == _type) return;

        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2711)
            , gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2170, 1693));
    }

    void OnMsgOk() {
        _eventTriggerObject.SendMessage("SelectLanguegeType", _type);
    }

    void OnMsgX() {
    }



}
