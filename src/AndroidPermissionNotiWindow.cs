/*
 * A permission notice window. When it closes, it can call a named method on an object the caller
 * supplies, then hides itself; SetEventTrigger and SetCloseFunc set that object and name.
 */
using UnityEngine;
public class AndroidPermissionNotiWindow : MonoBehaviour
{
	public GameObject _objectSTORAGE;
	public GameObject _objectACCOUNT;
	public GameObject _objectAUDIO;
	public UILabel _storygeTitle;
	public UILabel _storygeText;
	public UILabel _addressBookTitle;
	public UILabel _addressBookText;
	public UILabel _cameraTitle;
	public UILabel _cameraText;
	private GameObject _objectEventTrigger;

	private string _onCloseFunc = string.Empty;
	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	private void SetCloseFunc(string _func)
	{
		_onCloseFunc = _func;
	}
	public void OnClose()
	{
		// With no trigger set, the window is hidden without a callback.
		if (_objectEventTrigger == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		// The callback goes out only while the trigger is active in the hierarchy and a name is
		// set; either way the window then hides.
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy && !string.IsNullOrEmpty(_onCloseFunc))
		{
			_objectEventTrigger.SendMessage(_onCloseFunc);
		}
		base.gameObject.SetActive(false);
	}
	private void SetPermissionNotiMessage()
	{
		// Only the storage labels are filled; the other titles and texts keep whatever they
		// already hold.
		_storygeTitle.text = AppPatchTextData.GetLocalText(115);
		_storygeText.text = AppPatchTextData.GetLocalText(116);
	}
}
