/*
 * Shows the reward results of a repeat run as a recycled scrolling list. Awake creates nine pooled
 * item objects under the UIWrapContent. Each enable copies the manager's result dictionary into a
 * list and scrolls back to the top. The wrap content then calls OnInitializeItem whenever a pooled
 * item needs the entry for a new row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleRepeatSimpleGrid : MonoBehaviour
{
	private void Awake()
	{
		this._uiWrapContent = base.gameObject.GetComponent<UIWrapContent>();
		this._uiWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		Transform parentTransform = base.gameObject.transform;
		// These inactive instances are the pool the wrap content recycles; there are never more
		// item objects than this.
		for (int i = 0; i < this._maxGridItem; i++)
		{
			GameObject gridItem = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/BattleRepeatGUI/BattleRepeatSimpleGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform itemTransform = gridItem.transform;
			itemTransform.parent = parentTransform;
			itemTransform.localScale = Vector3.one;
			itemTransform.localPosition = Vector3.zero;
			gridItem.SetActive(false);
		}
	}

	private void OnEnable()
	{
		this.SortList();
	}

	private void SortList()
	{
		Dictionary<long, BattleRewardBasic> repeatResultList = BattleRepeatManager.GetRepeatResultList();
		this._itemList.Clear();
		// Entries are copied in the dictionary's enumeration order; no ordering is applied here.
		foreach (KeyValuePair<long, BattleRewardBasic> keyValuePair in repeatResultList)
		{
			this._itemList.Add(keyValuePair.Value);
		}
		this._uiWrapContent.minIndex = 0;
		// An empty result list gives a maximum index of -1.
		this._uiWrapContent.maxIndex = this._itemList.Count - 1;
		this.StartPosition(0);
	}

	private void StartPosition(int _position)
	{
		base.gameObject.SendMessage("ResetChildPositions");
		if (this._objectPanel)
		{
			this._objectPanel.SendMessage("Init");
			// The panel offset is position times the item size, so 0 puts the first entry at the
			// start.
			this._objectPanel.SendMessage("SetMovePanel", (float)(_position * this._uiWrapContent.itemSize));
		}
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// The absolute value of the wrap content's real index is used as the list index; rows past
		// the end of the list are hidden.
		int listIndex = Mathf.Abs(_realIndex);
		if (listIndex < this._itemList.Count)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetRepeatRewardItem", this._itemList[listIndex]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}

	public GameObject _objectPanel;

	private UIWrapContent _uiWrapContent;

	private int _maxGridItem = 9;

	private List<BattleRewardBasic> _itemList = new List<BattleRewardBasic>();
}
