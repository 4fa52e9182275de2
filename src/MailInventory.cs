/*
 * A scrolling mail list built on UIWrapContent, with a fixed pool of six row objects. SortList
 * copies MailManager's mails, up to the mailbox limit, and sets the scroll index range.
 * OnInitializeItem maps each wrapped slot to a list entry. OnSelectItem keeps the selection within
 * range and sends the selected mail, or EmptyMail, to the owner window. Full updates reset the
 * selection to the first mail, and partial updates keep it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailInventory : MonoBehaviour {

	public GameObject			_objectPanel;
	public GameObject			_ownerWindow;
	public GameObject			_objectEmpty;

	private UIWrapContent		_uiWrapContent;
	private uint				_selectItemArray;

	private List<MailDataBasic> _itemSortList = new List<MailDataBasic>();

	/// <summary>
	/// _gridShowCount is the number of rows treated as visible at once. _maxGridItem is the size of
	/// the row pool and also the minimum number of scroll slots.
	/// </summary>
	private int					_gridShowCount = 5;
	private int					_maxGridItem = 6;

	private void				Awake() {

		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// Hooked up before the rows are created, so the wrap content can call back as soon as the
		// rows exist.
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform				transform = gameObject.transform;

		for(int i = 0; i < _maxGridItem; ++i) {
			GameObject			objectInvenItem = Instantiate(Resources.Load("Prefabs/MailGUI/MailGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;

			Transform			transformInvenItem = objectInvenItem.transform;
			transformInvenItem.parent = transform;
			transformInvenItem.localScale = Vector3.one;
			transformInvenItem.localPosition = Vector3.zero;

			objectInvenItem.SendMessage("SetEventTrigger", gameObject);
		}
	}

	private void				OnEnable() {
		_itemSortList.Clear();

		AllUpdateMailInven();
	}

	private void				OnDisable() {
		_selectItemArray = 0;
	}

	private void				StartPosition(int _position) {
		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel) {
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}

	/// <summary>
	/// The index range runs from a negative minimum to 0, so the absolute value of _realIndex is
	/// the list position. For example, with 3 mails, position 4 still falls inside the six-slot
	/// pool and gets a placeholder. Position 7 is past the pool, so its slot is hidden.
	/// </summary>
	private void				OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
		if(gameObject.activeInHierarchy == false) return;
		_objectGrid.SetActive(true);

		int						nMaxCount = _itemSortList.Count;
		int						nIndex = Mathf.Abs(_realIndex);

		if(nIndex < nMaxCount) {
			_objectGrid.SendMessage("SetItemArray", (uint)nIndex);
			_objectGrid.SendMessage("OnSelectArray", _selectItemArray);
			_objectGrid.SendMessage("CreateInvenBasic", _itemSortList[nIndex]);
		} else if(nIndex < _maxGridItem) {
			_objectGrid.SendMessage("NoneInvenBasic");
		} else {
			_objectGrid.SetActive(false);
		}
	}

	/// <summary>
	/// Skips null mails and stops at _limitMailMaxCount. It returns true only when the count
	/// changed. The range always keeps at least six slots: 10 mails give a minIndex of -9, and 2
	/// mails give -5.
	/// </summary>
	private bool				SortList() {
		int						nCount = _itemSortList.Count;
		_itemSortList.Clear();

		List<MailDataBasic>		listMailInvenBasic = MailManager.GetMailList();
		for (int i = 0, max = listMailInvenBasic.Count; i < max; ++i) {
			if (listMailInvenBasic[i] == null)
				continue;

			if(_itemSortList.Count < GameDefaultData.Data._limitMailMaxCount) {
				_itemSortList.Add(listMailInvenBasic[i]);
			} else {
				break;
			}
		}

		_uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _itemSortList.Count) - 1);
		_uiWrapContent.maxIndex = 0;

		_objectEmpty.SetActive(_itemSortList.Count == 0);
		return !(nCount == _itemSortList.Count);
	}

	/// <summary>
	/// Resets the selection to the first mail. The view scrolls back to the top only when the count
	/// changed, and otherwise the rows are simply redrawn.
	/// </summary>
	private void				AllUpdateMailInven() {
		_selectItemArray = 0;
		bool					isChange = SortList();
		OnSelectItem(_selectItemArray);

		if(isChange == true) {
			StartPosition((int)_selectItemArray);
		} else {
			_uiWrapContent.UpdateAllItem();
		}
	}

	/// <summary>
	/// Keeps the current selection. When the count changed and the selection lies past the first
	/// _gridShowCount rows and within the last _gridShowCount entries, the panel moves by one item
	/// size. For example, with 20 mails and selection 18, 5 &lt; 18 and 15 &lt; 18, so the panel
	/// moves. When every entry fits in the visible rows, the scroll resets to the top.
	/// </summary>
	private void				UpdateMailInven() {
		bool					isChange = SortList();
		OnSelectItem(_selectItemArray);

		if (isChange) {
			if (_gridShowCount < _selectItemArray && _itemSortList.Count - _gridShowCount < _selectItemArray) {
				float myPos = _objectPanel.transform.localPosition.y - _uiWrapContent.itemSize;
				_objectPanel.SendMessage("SetMovePanel", myPos);
			}
			else if(_gridShowCount >= _itemSortList.Count) {
				StartPosition(0);
			}
		} else {
			_uiWrapContent.UpdateAllItem();
		}
	}

	/// <summary>
	/// A position past the end clamps to the last entry, or to 0 when the list is empty; the empty
	/// case sends EmptyMail.
	/// </summary>
	private void				OnSelectItem(uint _array) {
		if (_array >= _itemSortList.Count) {
			_selectItemArray = (uint)Mathf.Max(0, _itemSortList.Count - 1);
		}
		else {
			_selectItemArray = _array;
		}

		MailDataBasic itemBasic = null;
		if (_itemSortList.Count > 0) {
			itemBasic = _itemSortList[(int)_selectItemArray];
			if (itemBasic == null)
				GameUtil.Log("MailDataBasic is Null Basic Array " + _selectItemArray + " count " + _itemSortList.Count);
		}

		if(itemBasic == null) {
			_ownerWindow.SendMessage("EmptyMail");
		}else {
			_ownerWindow.SendMessage("SelectMailDataBasic", itemBasic);
		}

		_uiWrapContent.UpdateAllItem();
	}

	/// <summary>
	/// Sent by a row after it has set the selection; the owner window receives the selected mail.
	/// </summary>
	private void				ReceiveButton() {
		_ownerWindow.SendMessage("OnItemUse");
	}
}
