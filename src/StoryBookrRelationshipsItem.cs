/*
 * One relationship cell in the grid. It shows a thumbnail, a name and an optional new-title badge.
 * A click sends the stored entry to the owner window that the grid assigned.
 */
using UnityEngine;

public class StoryBookrRelationshipsItem : MonoBehaviour
{
	public GameObject _objectThumb;
	public GameObject _objectNewTitle;
	public UILabel _labelName;

	private StoryBookRelationshipsBasic _relationshipsBasic;
	private GameObject _objectTrigger;

	private void SetObjectTrigger(GameObject _ownerWindow)
	{
		_objectTrigger = _ownerWindow;
	}

	private void SetItemData(StoryBookRelationshipsBasic basic)
	{
		// Clears first so no field from a previous entry remains. A null entry leaves the cell
		// empty.
		SetObjectDisable();

		_relationshipsBasic = basic;

		if (_relationshipsBasic == null)
		{
			GameUtil.Log("StoryBookRelationshipsItem SetItemData _relationshipsBasic null");
			return;
		}

		_objectThumb.SetActive(true);
		_objectThumb.SendMessage("ChangeSpriteByPath", _relationshipsBasic._thumb);
		_labelName.text = _relationshipsBasic._itemNameText;

		// A title code of 0 means no badge.
		if (_relationshipsBasic._titleCode != 0)
		{
			_objectNewTitle.SetActive(true);
			_objectNewTitle.SendMessage("SetTitleCodeObject", StoryBookData.GetNewTitleByTitleCode(_relationshipsBasic._titleCode));
		}
		else
		{
			_objectNewTitle.SetActive(false);
		}
	}

	private void SetObjectDisable()
	{
		_objectThumb.SetActive(false);
		_objectNewTitle.SetActive(false);
		_labelName.text = string.Empty;
		_relationshipsBasic = null;
	}

	public void OnClickRelationshipsItem()
	{
		// A click does nothing until the cell has both an entry and an owner.
		if (_relationshipsBasic == null || _objectTrigger == null)
		{
			return;
		}

		_objectTrigger.SendMessage("OpenRelationshipsPrefab", _relationshipsBasic);
	}
}
