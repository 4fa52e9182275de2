/*
 * Prepares the main-story panel when its tab is selected, showing the stored character text only
 * if it is not empty.
 */
using UnityEngine;

public class IllustrationMainStoryContain : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectCharText;

    string _strCharText = string.Empty;

    void SetCharText(string _strCharText)
    {
        this._strCharText = _strCharText;
    }

    void SelectWindow()
    {
        _objectPanel.SendMessage("Init");

        if (string.IsNullOrEmpty(_strCharText))
            return;

        _objectCharText.SetActive(true);
        _objectCharText.SendMessage("SetText", _strCharText);

    }

    void UnSelectWindow()
    {
    }
}
