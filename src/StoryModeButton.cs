/*
 * A lobby button that shows a new-title badge and opens the story mode modal. Awake takes the
 * badge title from the story book first, falls back to relationships, and hides the badge when
 * neither gives a non-zero title code. A click finds or loads the modal once, keeps it, and sends
 * it the start tab index.
 */
using UnityEngine;

public class StoryModeButton : MonoBehaviour
{
	public GameObject _objectModal;
	public GameObject _objectNewIcon;

	public int _startTabIndex;

	private GameObject _objectStoryModeWindow;

	private void Awake()
	{
		NewTitleDictionaryBasic _newTitlebasic = StoryBookData.GetLobbyStoryBookNewTitle();
		if(_newTitlebasic == null)
		{
			_newTitlebasic = StoryBookrRelationshipsData.GetLobbyStoryBookNewTitle();
		}

		if (_newTitlebasic != null)
		{
			if (_newTitlebasic._titleCode != 0)
			{
				_objectNewIcon.SetActive(true);
				_objectNewIcon.SendMessage("SetTitleCodeObject", _newTitlebasic);
			}
			else
			{
				_objectNewIcon.SetActive(false);
			}
		}
		else
		{
			_objectNewIcon.SetActive(false);
		}
	}

	public void OnClickStoryMode()
	{
		CreateStoryModeObject();
	}

	private void CreateStoryModeObject()
	{
		if (_objectStoryModeWindow == null)
		{
			if (FindObjectManager.instance != null)
			{
				// Reuses an existing modal found under the path name before loading a new one
				// under "Modals".
				_objectStoryModeWindow = FindObjectManager.instance.GetObject("Prefabs/StoryMode/StoryModeWindow - Modal");
				if (_objectStoryModeWindow == null)
				{
					_objectStoryModeWindow = FindObjectManager.instance.ObjectResourcesLoad("Prefabs/StoryMode/StoryModeWindow - Modal", FindObjectManager.instance.GetObject("Modals"));
				}
			}
		}

		_objectStoryModeWindow.SetActive(true);
		// Sends _startTabIndex to the modal's CurrentSelectIndex on every click, including clicks
		// that reuse an existing modal.
		_objectStoryModeWindow.SendMessage("CurrentSelectIndex", _startTabIndex);
	}
}
