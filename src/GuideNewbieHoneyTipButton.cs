/*
 * Opens a target window, optionally behind a black-screen fade, then calls a named method on it
 * and, for tabbed windows, selects the tab index.
 */
using UnityEngine;

public class GuideNewbieHoneyTipButton : MonoBehaviour
{
    public bool _isTab = false;
    public bool _isBlackScene = false;
    public int _tabIndex = 0;
    public GameObject _objectTabWindow = null;
    public string _callFunction = null;

    void OnClick()
    {
        if (_objectTabWindow == null)
        {
            return;
        }

        if (_isBlackScene)
        {
            // Opens the window from the fade's callback rather than right away.
            BlackScene.instance.SetFadeIn(OnClickProcess);
        }
        else
        {
            OnClickProcess();
        }
    }

    void OnClickProcess()
    {
        _objectTabWindow.SetActive(true);

        if (_callFunction != string.Empty)
        {
            _objectTabWindow.SendMessage(_callFunction);
        }

        if (_isTab)
        {
            _objectTabWindow.SendMessage("CurrentSelectIndex", _tabIndex);
        }
    }

    void SetTabIndex(int _index)
    {
        _tabIndex = _index;
    }
}
