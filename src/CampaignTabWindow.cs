/*
 * Coordinates the tab buttons. On Awake it registers itself as parent of each active button, and
 * when one reports OnSelect it unselects every other active tab. OnFixedSelect forces a tab by its
 * level value. Inactive buttons are skipped throughout, so a button activated after Awake gets no
 * parent.
 */
using UnityEngine;

public class CampaignTabWindow : MonoBehaviour
{
    public GameObject _objectModal;
    public GameObject[] _objectButtonList;
    public GameObject _objectMessageBox;

    private void Awake()
    {
        foreach (GameObject _object in _objectButtonList)
        {
            if (_object.activeSelf)
                _object.SendMessage("SetObjectParent", gameObject);
        }
    }

    private void OnFixedSelect(int _index)
    {
        foreach (GameObject _object in _objectButtonList)
        {
            if (_object.activeSelf)
            {
                // Objects without a CampaignTabButton are skipped.
                CampaignTabButton _button = GameUtil.GetSafeComponent<CampaignTabButton>(_object);
                if (_button == null)
                    continue;
                // Selecting the match sends its OnSelect back to this window, which then unselects
                // the rest.
                if (_index == (int)_button._uniqueIndex)
                {
                    _object.SendMessage("SelectTab");
                }
            }
        }
    }

    private void OnSelect(int _index)
    {
        foreach (GameObject _object in _objectButtonList)
        {
            if (_object.activeSelf)
            {
                CampaignTabButton _button = GameUtil.GetSafeComponent<CampaignTabButton>(_object);
                if (_button == null)
                    continue;
                if (_index != (int)_button._uniqueIndex)
                {
                    _object.SendMessage("UnSelectTab");
                }
            }
        }
    }

    /// <summary>
    /// Closing goes through the modal object only when one is assigned.
    /// </summary>
    public void OnClose()
    {
        if (_objectModal)
        {
            _objectModal.SendMessage("OnClose");
        }
    }

    private void SendMessageBox(MessageBoxData _data)
    {
        if (_objectMessageBox)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", _data);
        }
    }
}
