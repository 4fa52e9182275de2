using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the scrolling grid inside the arena character selection window. Initialize copies the
/// saved registered indices from ArenaManager into a working selection, then builds a sorted,
/// filtered character list that UIWrapContent displays through OnInitializeItem, four characters
/// per row. Grid cells report taps through OnSelectTrigger, which toggles a character under the
/// register limit and a one-per-unique-code rule. OnClickRegister saves to the server only when the
/// selection differs from the saved one, and the owner window is notified once the request
/// completes.
/// </summary>
public class ArenaUsableCharSelectItemList : MonoBehaviour
{
	public GameObject _objectPanel;

	public GameObject _objectOwnerWindow;

	public GameObject _objectSelectInfoText;

	public GameObject[] _objectCharSortButtonList;

	private UIWrapContent _uiWrapContent;

	private int _maxGridItem = 4;

	/// <summary>
	/// Characters per row, used both for the row count and for each row's first character index.
	/// </summary>
	private int _itemInMaxItem = 4;

	private int _maxSortItem;

	/// <summary>
	/// Saved selection as received from ArenaManager at Initialize; null until then.
	/// </summary>
	private List<uint> _checkSaveCharIndexList;

	private List<uint> _selectCharIndexList = new List<uint>();

	/// <summary>
	/// Unique codes of the selected characters, kept beside the indices so two selections cannot
	/// share a code.
	/// </summary>
	private List<int> _selectCharUniqueCodeList = new List<int>();

	private List<CharInvenBasic> _itemSortList = new List<CharInvenBasic>();

	private List<CharInvenBasic> _charInvenList;

	/// <summary>
	/// With no change the window just closes; otherwise closing waits for the save response.
	/// </summary>
	public void OnClickRegister()
	{
		if (this.IsChangeChar())
		{
			WebServerModule.instance.Request(new ArenaUsableCharSaveRequest(this._selectCharIndexList, new WebRequestBasic.RequestCompleteDelegate(this.OnCompleteCharSave)));
		}
		else
		{
			this._objectOwnerWindow.SetActive(false);
		}
	}

	private bool IsChangeChar()
	{
		// Before Initialize there is nothing to compare, so nothing counts as changed.
		if (this._checkSaveCharIndexList == null)
		{
			return false;
		}
		// A different count, or any selected index missing from the saved list, counts as a
		// change; order is ignored.
		if (this._selectCharIndexList.Count != this._checkSaveCharIndexList.Count)
		{
			return true;
		}
		for (int i = 0; i < this._selectCharIndexList.Count; i++)
		{
			if (!this._checkSaveCharIndexList.Contains(this._selectCharIndexList[i]))
			{
				return true;
			}
		}
		return false;
	}

	private void OnCompleteCharSave()
	{
		// The owner is told only if it is still open, so a response arriving after closing is
		// dropped.
		if (this._objectOwnerWindow != null && this._objectOwnerWindow.activeInHierarchy)
		{
			this._objectOwnerWindow.SendMessage("OnCompleteCharSave");
		}
	}

	private void Awake()
	{
		this._uiWrapContent = base.gameObject.GetComponent<UIWrapContent>();
		this._uiWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		Transform gridParent = base.gameObject.transform;
		for (int i = 0; i < this._maxGridItem; i++)
		{
			GameObject objectGridItem = null;
			objectGridItem = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaUsableCharSelectGridItem_x4", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject);
			Transform gridItemTransform = objectGridItem.transform;
			gridItemTransform.parent = gridParent;
			gridItemTransform.localScale = Vector3.one;
			gridItemTransform.localPosition = Vector3.zero;
			objectGridItem.SetActive(false);
		}
	}

	private void Initialize()
	{
		// Zero makes the next SetSortList recompute the row span.
		this._maxSortItem = 0;
		this._checkSaveCharIndexList = ArenaManager.GetUsableCharList();
		this._selectCharIndexList.Clear();
		for (int i = 0; i < this._checkSaveCharIndexList.Count; i++)
		{
			// Saved indices no longer found in inventory are dropped, which also makes
			// IsChangeChar report a change.
			if (CharInvenManager.GetCharInvenByIndex(this._checkSaveCharIndexList[i]) != null)
			{
				this._selectCharIndexList.Add(this._checkSaveCharIndexList[i]);
			}
		}
		this._itemSortList.Clear();
		if (this._uiWrapContent != null)
		{
			this.SetList();
		}
	}

	private void SetList()
	{
		this.UpdateGridItem(1);
		this.SetSelectCountText();
	}

	private void UpdateGridItem(int _charSortType)
	{
		this.SetSortList(_charSortType);
		base.gameObject.SendMessage("ResetChildPositions");
		if (this._objectPanel)
		{
			this._objectPanel.SendMessage("Init");
		}
		// Rounds up to whole rows: 10 characters give (10 + 3) / 4 - 1 = 2, so rows run from index
		// -2 to 0.
		int lastRowIndex = (this._maxSortItem + (this._itemInMaxItem - 1)) / this._itemInMaxItem - 1;
		this._uiWrapContent.minIndex = -lastRowIndex;
		this._uiWrapContent.maxIndex = 0;
		this._uiWrapContent.UpdateAllItem();
	}

	private void SetSortList(int _charSortType)
	{
		this._itemSortList.Clear();
		// The unique code list is rebuilt from the current selection on every re-sort.
		this._selectCharUniqueCodeList.Clear();
		this._charInvenList = CharInvenManager.CharItemListSortByType(new SortInfoData(_charSortType, true, true, 5), null);
		for (int i = 0; i < this._charInvenList.Count; i++)
		{
			CharInvenBasic charInvenBasic = this._charInvenList[i];
			if (charInvenBasic != null)
			{
				CharBasic charBasic = charInvenBasic.GetCharBasic();
				if (charBasic != null)
				{
					// Characters with a negative growth type are left out of the grid.
					if (charBasic._growType >= 0)
					{
						this._itemSortList.Add(this._charInvenList[i]);
						if (this._selectCharIndexList.Contains(this._charInvenList[i].GetIndex()))
						{
							this._selectCharUniqueCodeList.Add(charBasic.GetUniqueCode());
						}
					}
				}
			}
		}
		if (this._maxSortItem == 0)
		{
			// This works out to the filtered count, and it is set only on the first sort after
			// Initialize, so later sorts keep that row span.
			this._maxSortItem = Mathf.Min(Mathf.Max(UserDataManager.UserData.GetMaxCharInventory(), this._itemSortList.Count), this._itemSortList.Count);
		}
	}

	private bool IsSelectIndex(uint _uniqueIndex)
	{
		for (int i = 0; i < this._selectCharIndexList.Count; i++)
		{
			if (this._selectCharIndexList[i] == _uniqueIndex)
			{
				return true;
			}
		}
		return false;
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		_objectGrid.SetActive(true);
		int count = this._itemSortList.Count;
		// UIWrapContent hands out row indices 0, -1, -2 and so on, so row -2 starts at character 8
		// and fills 8 to 11.
		int itemIndex = Mathf.Abs(_realIndex) * this._itemInMaxItem;
		GridItemListOut gridList = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		if (itemIndex >= count)
		{
			_objectGrid.SetActive(false);
			return;
		}
		for (int i = 0; i < gridList.GetCount(); i++)
		{
			GameObject item = gridList.GetItem(i);
			if (item != null)
			{
				uint charInvenBasicIndex = 0u;
				item.SetActive(true);
				if (itemIndex < count)
				{
					charInvenBasicIndex = this._itemSortList[itemIndex].GetIndex();
					item.SendMessage("SetSelect", this.IsSelectIndex(this._itemSortList[itemIndex].GetIndex()));
					item.SendMessage("SetEventTrigger", base.gameObject);
					item.SendMessage("SetInvenIndex", charInvenBasicIndex);
				}
				else
				{
					// Cells after the last character on a partial row are cleared.
					item.SendMessage("SetEmpty");
				}
				// itemIndex is advanced only for non-null cells, so a null cell does not skip a
				// character.
				itemIndex++;
			}
		}
	}

	private void OnSelectTrigger(CharInvenBasic _charInvenBasic)
	{
		CharBasic charBasic = _charInvenBasic.GetCharBasic();
		if (charBasic == null)
		{
			return;
		}
		uint index = _charInvenBasic.GetIndex();
		int uniqueCode = charBasic.GetUniqueCode();
		// A second tap on a selected character deselects it.
		if (this._selectCharIndexList.Contains(index))
		{
			this._selectCharIndexList.Remove(index);
			this._selectCharUniqueCodeList.Remove(uniqueCode);
		}
		else
		{
			int maxRegisterCharCount = ArenaBattleInfoData.Info._maxRegisterCharCount;
			// Adding is refused with a message once the register limit is reached.
			if (this._selectCharIndexList.Count >= maxRegisterCharCount)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(0x709).Replace("@", maxRegisterCharCount.ToString()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
			// Another entry sharing a selected character's unique code is refused.
			if (this._selectCharUniqueCodeList.Contains(uniqueCode))
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(0x707), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
			this._selectCharIndexList.Add(index);
			this._selectCharUniqueCodeList.Add(uniqueCode);
		}
		// Redraws every visible row so the selection marks update.
		this._uiWrapContent.UpdateAllItem();
		this.SetSelectCountText();
	}

	private void SetSelectCountText()
	{
		// Shown as the label followed by (count/limit), e.g. "(3/5)" for 3 of 5.
		this._objectSelectInfoText.SendMessage("SetText", string.Format("{0} ({1}/{2})", LocalTextData.GetLocalText(0x706), this._selectCharIndexList.Count, ArenaBattleInfoData.Info._maxRegisterCharCount));
	}
}
