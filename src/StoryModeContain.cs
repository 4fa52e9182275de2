/*
 * Shows and hides the story book grid for the story mode tab and opens the story book reading
 * window. SelectWindow activates the panel and the list, then messages the list to rebuild itself.
 * UnSelectWindow and OnDisable hide both again. OpenWebNovel is reached by SendMessage from a
 * story item; it loads the window prefab once under the Modals object, caches it, and forwards the
 * novel page list.
 */
using UnityEngine;
using System.Collections.Generic;



//=========================================================================================
// 스토리모드의 컨테이너입니다.
//=========================================================================================
public class StoryModeContain : MonoBehaviour
{
	//-----------------------------------------------------------------------------------------
	public GameObject _objectStoryGridPanel = null;
	public GameObject _objectStoryGridList = null;

	GameObject _objectStoryBookWindow = null;


	//-----------------------------------------------------------------------------------------
	void OnDisable()
	{
		_objectStoryGridPanel.SetActive(false);
		_objectStoryGridList.SetActive(false);
	}


	//-----------------------------------------------------------------------------------------
	void SelectWindow()
	{
		_objectStoryGridPanel.SetActive(true);
		// The list is activated before the rebuild because its item callback skips all work while
		// the object is inactive in the hierarchy.
		_objectStoryGridList.SetActive(true);
		_objectStoryGridList.SendMessage("SetStoryBookList");
	}


	void UnSelectWindow()
	{
		_objectStoryGridPanel.SetActive(false);
		_objectStoryGridList.SetActive(false);
	}


	//-----------------------------------------------------------------------------------------
	void OpenWebNovel(List<StoryBookNovelBasic> storyBookNovelBasicList)
	{
		// The prefab is loaded only on the first call, and later calls reuse the cached instance.
		if(_objectStoryBookWindow == null && FindObjectManager.instance != null)
		{
			_objectStoryBookWindow = FindObjectManager.instance.ObjectResourcesLoad("Prefabs/StoryMode/StoryBookWindow - Modal", FindObjectManager.instance.GetObject("Modals"));
		}

		_objectStoryBookWindow.SetActive(true);
		_objectStoryBookWindow.SendMessage("SetStoryBookNovel", storyBookNovelBasicList);
	}
}
