/*
 * Forwards a keypad press to the keypad window, either appending its digit or adding it to the
 * count, but only while the window is active in the hierarchy.
 */
using UnityEngine;

public class NumberKeyPadButton : MonoBehaviour
{
    public GameObject _ojbectWindow;
    public int _keyNubmer;

    public void OnClickNumberKey()
    {
        if (_ojbectWindow.activeInHierarchy)
        {
            _ojbectWindow.SendMessage("SetCount", _keyNubmer);
        }
    }

    public void OnClickCountPlus()
    {
        if (_ojbectWindow.activeInHierarchy)
        {
            _ojbectWindow.SendMessage("SetCountPlus", _keyNubmer);
        }
    }
}
