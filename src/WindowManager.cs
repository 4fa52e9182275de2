/*
 * Keeps an ordered stack of open lobby windows, with the newest last. ShowWindow pushes a window
 * and sends ScreenOut to the one it covers. For the first window it starts ShowWindowEvent, which
 * hides the listed lobby objects and can scale the window in. HideWindow pops a window and sends
 * ScreenIn to the new top; when none remain it restores the lobby objects, the background type and
 * the back button.
 */
using System.Collections;
using UnityEngine;
public class WindowManager : MonoBehaviour
{
	public GameObject _objectBackground;
	public GameObject _objectLobbyCreator;
	public GameObject _objectMainInfo;
	public GameObject[] _objectWindowInActiveList;

	private ArrayList _backgroundWindowList = new ArrayList();
	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	private void AddWindow(GameObject _window)
	{
		// A window already in the list is removed before appending, so it moves to the top instead
		// of appearing twice. The break right after Remove is needed because an ArrayList
		// enumerator fails once the list changes.
		foreach (GameObject item in _backgroundWindowList)
		{
			if (item == _window)
			{
				_backgroundWindowList.Remove(item);
				break;
			}
		}
		_backgroundWindowList.Add(_window);
	}
	private void RemoveWindow(GameObject _window)
	{
		foreach (GameObject item in _backgroundWindowList)
		{
			if (item == _window)
			{
				_backgroundWindowList.Remove(item);
				break;
			}
		}
	}
	private void ChangeTitle(WindowManagerValue _value)
	{
		if (_objectMainInfo.activeSelf)
		{
			// This only ever shows the back button; HideWindow hides it again when the last window
			// closes.
			if (_value._backButton)
			{
				_objectMainInfo.SendMessage("ShowBackButton", true);
			}
			_objectMainInfo.SendMessage("SetBackGroundType", _value._bgType);
		}
	}
	private void PreShowWindowCheck(WindowManagerValue _value)
	{
		// The list is counted before the window is added, so the scale is zeroed only for a first
		// window that ShowWindowEvent will scale in.
		if (_backgroundWindowList.Count == 0 && _value._scaleEvent)
		{
			_value._gameObject.transform.localScale = Vector3.zero;
		}
	}
	private void ShowWindow(WindowManagerValue _value)
	{
		ChangeTitle(_value);
		if (_backgroundWindowList.Count > 0)
		{
			GameObject topWindow = (GameObject)_backgroundWindowList[_backgroundWindowList.Count - 1];
			if (topWindow != _value._gameObject)
			{
				topWindow.SendMessage("ScreenOut", _backgroundWindowList.Count);
			}
		}
		else
		{
			StopAllCoroutines();
			StartCoroutine("ShowWindowEvent", _value);
		}
		_objectBackground.SendMessage("HideLobbyBackground");
		_objectBackground.SendMessage("SetLobbyBackground", _value);
		AddWindow(_value._gameObject);
	}
	private void ChangeWindow(WindowManagerValue _value)
	{
		ChangeTitle(_value);
	}
	private void HideWindow(GameObject _window)
	{
		// Stopping the pending event keeps a quickly closed first window from deactivating the
		// lobby objects after they are restored below.
		StopCoroutine("ShowWindowEvent");
		RemoveWindow(_window);
		_objectBackground.SendMessage("HideLobbyBackground");
		if (_backgroundWindowList.Count == 0)
		{
			foreach (GameObject objectWindow in _objectWindowInActiveList)
			{
				if (objectWindow != null)
				{
					objectWindow.SetActive(true);
				}
			}
			_objectLobbyCreator.SendMessage("SetOutPos");
			_objectLobbyCreator.SendMessage("StartBlindIn");
			if (_objectMainInfo.activeSelf)
			{
				_objectMainInfo.SendMessage("ShowBackButton", false);
				_objectMainInfo.SendMessage("SetBackGroundType", BackgroundType.BG_LOBBY);
			}
		}
		else
		{
			GameObject topWindow = (GameObject)_backgroundWindowList[_backgroundWindowList.Count - 1];
			if ((bool)topWindow)
			{
				topWindow.SendMessage("ScreenIn");
			}
		}
	}
	private void HideMainfo()
	{
		if (_objectMainInfo.activeSelf)
		{
			_objectMainInfo.SendMessage("SetOutPos");
		}
	}
	private IEnumerator ShowWindowEvent(WindowManagerValue _value)
	{
		yield return new WaitForSeconds(0.25f);
		foreach (GameObject _objectWindow in _objectWindowInActiveList)
		{
			if (_objectWindow != null)
			{
				_objectWindow.SetActive(false);
			}
		}
		if (!_value._scaleEvent)
		{
			yield break;
		}
		float _seconds = 0.3f;
		float _currentTime = 0f;
		Transform _transform = _value._gameObject.transform;
		Vector3 _startScale = new Vector3(0.9f, 0.9f, 0.9f);
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _seconds)
			{
				break;
			}
			// A sine ease over 0.3 s from 0.9 to 1: at 0.15 s the factor is sin(π/4) ≈ 0.707,
			// giving a scale of about 0.971.
			float _per2 = Mathf.Sin(_currentTime / _seconds * 1.5707964f);
			_transform.localScale = _startScale + (Vector3.one - _startScale) * _per2;
			yield return null;
		}
		// Set here because the last loop frame stops short of 1.
		_transform.localScale = Vector3.one;
	}
}
