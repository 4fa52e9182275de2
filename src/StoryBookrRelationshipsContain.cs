/*
 * Opens and closes the relationships grid when this tab is selected or unselected, and hides the
 * grid on disable. When an item is clicked, the story book modal is loaded once under "Modals",
 * cached, and sent the chosen entry.
 */
using UnityEngine;

public class StoryBookrRelationshipsContain : MonoBehaviour
{
	public GameObject _objectRelationshipsGridPanel;
	public GameObject _objectRelationshipsGridList;

	private GameObject _objectRelationshipsPrefab;

	private void OnDisable()
	{
		_objectRelationshipsGridPanel.SetActive(false);
		_objectRelationshipsGridList.SetActive(false);
	}

	private void SelectWindow()
	{
		_objectRelationshipsGridPanel.SetActive(true);
		_objectRelationshipsGridList.SetActive(true);
		_objectRelationshipsGridList.SendMessage("SetStoryBookList");
	}

	private void UnSelectWindow()
	{
		_objectRelationshipsGridPanel.SetActive(false);
		_objectRelationshipsGridList.SetActive(false);
	}

	private void OpenRelationshipsPrefab(StoryBookRelationshipsBasic _relationshipsBasic)
	{
		// The modal is loaded only on first use and reused afterward.
		if (_objectRelationshipsPrefab == null)
		{
			if (FindObjectManager.instance != null)
			{
				_objectRelationshipsPrefab = FindObjectManager.instance.ObjectResourcesLoad("Prefabs/StoryMode/StoryBookWindow - Modal", FindObjectManager.instance.GetObject("Modals"));
			}
		}

		_objectRelationshipsPrefab.SetActive(true);
		_objectRelationshipsPrefab.SendMessage("SetStoryRelationships", _relationshipsBasic);
	}
}
