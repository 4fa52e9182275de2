/*
 * Keeps a fixed pool of six reward rows under a UIWrapContent and fills the visible rows from the
 * reward group of one character dictionary entry. Awake creates the rows and points each one at
 * the reward window, Initialize loads the reward list and sets the index range, and
 * OnInitializeItem pushes the matching reward into each row that scrolls in.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionaryCharRewardItemList : MonoBehaviour
{
	public GameObject	_objectPanel;
	public GameObject	_objectRewardWindow;

	private	UIPanel				_uiPanel;
	private	UIWrapContent		_uiWrapContent;

	private	int		_maxGridItem	= 6;
	private	int		_maxItemCount;

	private CharDictionaryBasic				_dictionaryBasic;
	private List<CharDictionaryReward>		_rewardBasicList;

	private	void	Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform				transformParent;

		transformParent = transform;

		// Only _maxGridItem rows exist; UIWrapContent recycles them however many rewards there
		// are.
		for (int i = 0; i < _maxGridItem; i++)
		{
			GameObject		itemIcon		= Instantiate(Resources.Load("Prefabs/DictionaryGUI/DictionaryCharRewardGridItem", typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
			Transform		transformLocal	= itemIcon.transform;
			transformLocal.parent			= transformParent;
			transformLocal.localScale		= Vector3.one;
			transformLocal.localPosition	= Vector3.zero;

			itemIcon.SendMessage("SetEventTrigger", _objectRewardWindow);
		}
	}

	private	void	Initialize(CharDictionaryBasic _dictionaryBasic)
	{
		this._dictionaryBasic = _dictionaryBasic;
		List<CharDictionaryReward> rewardList = CharDictionaryData.GetRewardList(_dictionaryBasic._rewardGroupCode);

		// A null reward list leaves the earlier list, count and range unchanged.
		if (rewardList != null)
		{
			_rewardBasicList	= rewardList;
			_maxItemCount		= _rewardBasicList.Count;

			gameObject.SendMessage("ResetChildPositions");

			if (_uiWrapContent != null)
			{
				// The range runs from -(count - 1) to 0, so real indexes are zero or negative. For
				// 4 rewards it is -3..0, and OnInitializeItem takes the absolute value.
				_uiWrapContent.minIndex = -(_maxItemCount - 1);
				_uiWrapContent.maxIndex = 0;
				_objectPanel.SendMessage("Init");
			}
		}
	}

	private	void	UpdateGridItem()
	{
		if (_uiWrapContent != null)
			_uiWrapContent.UpdateAllItem();
	}

	private	void	OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (gameObject.activeInHierarchy == false)
			return;

		// Example: a real index of -2 maps to reward 2; rows at or beyond the count are hidden.
		int		realIndex	= Mathf.Abs(_realIndex);
		int		realMax		= _maxItemCount;

		if (realIndex < realMax)
		{
			_objectGrid.SetActive(true);
			// Sends the unique code before SetData, which the row needs. It is the entry code
			// divided by 10 in integer math, e.g. 1234 gives 123.
			_objectGrid.SendMessage("SetCharUniqueCode", _dictionaryBasic._code / 10);
			_objectGrid.SendMessage("SetData", _rewardBasicList[realIndex]);
		}
		else
			_objectGrid.SetActive(false);
	}
}
