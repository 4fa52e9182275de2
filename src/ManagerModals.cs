/*
 * Tracks open modal windows as a stack, with the most recently opened at the end of
 * _openModalList. Opening a window sends MoveScreenOut to the active window below it. Closing a
 * window sends MoveScreenIn to the new top. Windows that are not active do not get these messages.
 * The clear methods deactivate windows and remove them without sending either message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerModals : MonoBehaviour
{
    List< GameObject >  _openModalList = new List<GameObject>();

    public void OpenWindow( GameObject _gameObject )
    {
        // A window that is already open is taken out first, so reopening moves it to the top and
        // it appears only once. Stack [A,B] with OpenWindow(A) becomes [B], and then [B,A].
        for (int i = _openModalList.Count, j = 0; j < i; ++j)
        {
            if (_openModalList[j] == _gameObject)
            {
                _openModalList.Remove(_openModalList[j]);
                break;
            }
        }

        if (_openModalList.Count > 0 )
        {
            GameObject _lastObject = GetLastOpenWindow();
            if( _lastObject != _gameObject )
            {
                if(_lastObject.activeSelf)
                    _lastObject.SendMessage("MoveScreenOut");
            }
        }

        _openModalList.Add(_gameObject);
    }

    public void CloseWindow( GameObject _gameObject )
    {
        // Closing a window that is not in the list changes nothing, but the current top still gets
        // MoveScreenIn.
        _openModalList.Remove(_gameObject);

        if (_openModalList.Count > 0)
        {
            GameObject _lastObject = GetLastOpenWindow();
            if (_lastObject.activeSelf)
                _lastObject.SendMessage("MoveScreenIn");
        }
    }

    public GameObject GetLastOpenWindow()
    {
        // Returns null when no window is open. Callers above call it only after a count check.
        if (0 == _openModalList.Count)
            return null;

        return _openModalList[_openModalList.Count - 1];
    }

    public void ClearModalList()
    {
        if (_openModalList.Count > 0)
        {
            GetLastOpenWindow().SetActive(false);
            for(int i = 0, max = _openModalList.Count; i < max; ++i)
            {
                _openModalList[i].SetActive(false);
            }
            _openModalList.Clear();
        }
    }

    /// <summary>
    /// Deactivates and removes only the first match. The window that is on top afterwards is not
    /// told to move in.
    /// </summary>
    public void ClearModalObject( GameObject _object )
    {
        for(int i = _openModalList.Count, j = 0; j < i; ++j)
        {
            if( _openModalList[j] == _object)
            {
                _openModalList[j].SetActive(false);
                _openModalList.Remove(_openModalList[j]);
                break;
            }
        }
    }
}
