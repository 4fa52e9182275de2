/*
 * Drives one icon's title text, active or inactive look and count label, passing the text to child
 * objects by SendMessage.
 */
using UnityEngine;

public class GameWidgetDevilCastleIcon : MonoBehaviour {
    public GameObject _objectTitle;
    public GameObject _objectCount;
    public GameObject _objectActive;
    public GameObject _objectInActive;

    void SetTitle(string _title)
    {
        _objectTitle.SendMessage("SetText", _title);
    }

    void SetIcon(bool _isActive)
    {
        _objectActive.SetActive(_isActive);
        _objectInActive.SetActive(!_isActive);
    }

    void SetCount(int _count)
    {
        // Any negative count hides the label, while zero and above show it.
        if (_count < 0)
        {
            _objectCount.SetActive(false);
        }
        else
        {
            _objectCount.SetActive(true);
            _objectCount.SendMessage("SetText", _count.ToString());
        }
    }
}
