/*
 * Fills a scrolling grid with the characters that can use a given soul item, best score first.
 * Awake builds a pool of four grid item objects under a UIWrapContent. SetSoulItemCharSelectGrid
 * builds the sorted data list, resets the scroll and refreshes the wrap. The wrap then calls
 * OnInitializeItem to bind each pooled object to the entry at its index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulItemCharSelectGrid : MonoBehaviour
{
	public GameObject _objectParent;
	public GameObject _objectPanel;
	public GameObject _objectEmpty;

	/// <summary>
	/// Pool size, and the least number of rows the wrap is set to cover.
	/// </summary>
	private int _maxGridItem = 4;
	private UIWrapContent _uiWrapContent;
	private List<SoulItemCharSelectGridData> _itemSortList = new List<SoulItemCharSelectGridData>();

	private void Awake()
	{
		_uiWrapContent = base.gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform listTransform = base.gameObject.transform;
		for (int i = 0; i < _maxGridItem; i++)
		{
			GameObject gridItem = Object.Instantiate((Resources.Load("Prefabs/SoulItemWindow/SoulItemCharSelectGridItem", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity);
			Transform itemTransform = gridItem.transform;
			itemTransform.parent = listTransform;
			itemTransform.localScale = Vector3.one;
			itemTransform.localPosition = Vector3.zero;
			gridItem.SetActive(value: false);
		}
	}

	private void SetSoulItemCharSelectGrid(SoulItemInvenBasic _basic)
	{
		_objectEmpty.SetActive(value: false);
		_itemSortList.Clear();
		// The list is cleared before this check, so null input leaves it empty and the grid is not
		// refreshed.
		if (_basic == null || _basic.GetBasic() == null)
		{
			return;
		}
		List<CharInvenBasic> charInvenListByUniqueCode = CharInvenManager.GetCharInvenListByUniqueCode(_basic.GetBasic()._charUniqueCode);
		if (charInvenListByUniqueCode.Count == 0)
		{
			_objectEmpty.SetActive(value: true);
			// With no matching characters the empty notice shows and this grid hides itself.
			base.gameObject.SetActive(value: false);
			return;
		}
		int i = 0;
		int count = charInvenListByUniqueCode.Count;
		for (; i < count; i++)
		{
			if (charInvenListByUniqueCode[i] != null)
			{
				SortUtil.CharInvenCreteSortTotalScore(charInvenListByUniqueCode[i], CharSortType.CIST_STAR, null);
			}
		}
		// Descending by the star-based score computed just above, so the highest score lands at
		// index 0.
		charInvenListByUniqueCode.Sort((CharInvenBasic x, CharInvenBasic y) =>
			y.GetSortTotalScore().CompareTo(x.GetSortTotalScore()));
		i = 0;
		count = charInvenListByUniqueCode.Count;
		for (; i < count; i++)
		{
			if (charInvenListByUniqueCode[i] != null)
			{
				_itemSortList.Add(new SoulItemCharSelectGridData(charInvenListByUniqueCode[i], _basic));
			}
		}
		StartPosition(0);
		UpdateWrapContent();
	}

	private void StartPosition(int _position)
	{
		base.gameObject.SendMessage("ResetChildPositions");
		if ((bool)_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// Scroll offset is the row position times the wrap's item size; row 0 means no offset.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}

	private void UpdateWrapContent()
	{
		int lastIndex = _itemSortList.Count - 1;
		// The wrap runs on indices from 0 down to minIndex, hence Abs in OnInitializeItem; with 2
		// entries minIndex is -4 and indices 2 to 4 are hidden, with 10 entries it is -9.
		_uiWrapContent.minIndex = -Mathf.Max(lastIndex, _maxGridItem);
		_uiWrapContent.maxIndex = 0;
		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// Skips binding while the grid is inactive, e.g. after an empty list hid it.
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		int count = _itemSortList.Count;
		if (count == 0)
		{
			return;
		}
		_objectGrid.SetActive(value: true);
		int itemIndex = Mathf.Abs(_realIndex);
		if (itemIndex < count)
		{
			_objectGrid.SendMessage("SetEventTrigger", _objectParent);
			_objectGrid.SendMessage("SetCharSelectGridItem", _itemSortList[itemIndex]);
		}
		else
		{
			_objectGrid.SetActive(value: false);
		}
	}
}

public class SoulItemCharSelectGridData
{
	public CharInvenBasic _charInvenBasic;
	public SoulItemInvenBasic _soulItemInvenBasic;
	/// <summary>
	/// Starts at 0 for every entry.
	/// </summary>
	public int _selectSlost;

	public SoulItemCharSelectGridData(CharInvenBasic _charInvenBasic, SoulItemInvenBasic _soulItemInvenBasic)
	{
		_selectSlost = 0;
		this._charInvenBasic = _charInvenBasic;
		this._soulItemInvenBasic = _soulItemInvenBasic;
	}
}
