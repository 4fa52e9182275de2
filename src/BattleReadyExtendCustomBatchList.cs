/*
 * Lists the saved custom decks in a scrolling wrap list and reports the slot key of the chosen
 * deck to the owner window. Awake builds a pool of 15 icons. One frame after the object is
 * enabled, SortList collects the non-null decks from slot keys 0 to the save-slot maximum, and the
 * list scrolls to the start. Each icon is given its list position as a unique index, and
 * _itemSlotKeys maps that position back to the deck's slot key when the icon is selected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleReadyExtendCustomBatchList : MonoBehaviour
{
	public GameObject _objectPanel = null;			// UITableContent를 포함한 GameObject
	public GameObject _ownerWindow = null;

	private UIWrapContent _uiWrapContent = null;

	private int _maxGridItem = 15;
	private List<CustomDeckBasic> _itemSortList = new List<CustomDeckBasic>();
	/// <summary>
	/// Runs parallel to _itemSortList: entry i holds the save-slot key of deck i.
	/// </summary>
	private List<int> _itemSlotKeys = new List<int>();
	#region UNITY_FUNCTION
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform gridTransform = gameObject.transform;
		for(int i = 0, max = _maxGridItem; i < max; ++i)
		{
			GameObject newObject = Instantiate(Resources.Load("Prefabs/Icon/BatchIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform newTransform = newObject.transform;
			newTransform.parent = gridTransform;
			newTransform.localScale = Vector3.one;
			newTransform.localPosition = Vector3.zero;
			newObject.SetActive(false);
		}
	}
	private void OnEnable()
	{
		StartCoroutine(EnableDelay());
	}
	IEnumerator EnableDelay()
	{
		yield return null;

		SortList();
		StartPosition(0);
	}
	#endregion

	#region MY_METHOD
	void SortList()
	{
		_itemSortList.Clear();
		_itemSlotKeys.Clear();

		int maxCount = UserDataManager.UserData.GetMaxSaveSlot();
		// Empty slots are skipped. For example, if only slots 0 and 2 are filled, the keys are [0,
		// 2], and the icon at position 1 reports slot 2.
		for (int i = 0; i < maxCount; ++i)
		{
			CustomDeckBasic customDeckBasic = CharDeckManager.GetCustomDeckBasicByKey(i);
			if (customDeckBasic == null)
				continue;

			_itemSortList.Add(customDeckBasic);
			_itemSlotKeys.Add(i);
		}

		_uiWrapContent.minIndex = 0;
		// With no decks, maxIndex becomes -1, because this list has no minimum range.
		_uiWrapContent.maxIndex = _itemSortList.Count - 1;
	}
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	#endregion

	#region CALLBACK
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false)
			return;

		int itemCount = _itemSortList.Count;
		int itemIndex = Mathf.Abs(_realIndex);
		if (itemIndex < itemCount)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
			// The list position is sent as the icon's unique index and comes back as the _index of
			// OnSelectTrigger.
			_objectGrid.SendMessage("SetUniqueIndex", (uint)itemIndex);
			_objectGrid.SendMessage("SetSaveDeck", _itemSortList[itemIndex]);
		}
		else
			_objectGrid.SetActive(false);
	}

	// Trigger
	void OnSelectTrigger(uint _index)
	{
		// Converts the icon's list position into the save-slot key before passing it to the owner
		// window.
		_ownerWindow.SendMessage("OnCustomDeckBatch", _itemSlotKeys[(int)_index]);
	}
	#endregion
}
