/*
 * Selection window holding the arena character grid: it records which object opened it, passes
 * sort button choices to the item list, and after a successful save tells that opener to
 * UpdateData before closing.
 */
using UnityEngine;

public class ArenaUsableCharSelectWindow : MonoBehaviour
{
	public GameObject _objectItemList;

	public GameObject[] _objectCharSortButtonList;

	private GameObject _objectEventTrigger;

	private CharSortType _charSortType = CharSortType.CIST_STAR;

	public void OnClickClose()
	{
		this.OnClose();
	}

	private void OnEnable()
	{
		BackButtonManager.OpenWindow(base.gameObject);
		// Every opening resets the highlighted sort button to star order.
		this._charSortType = CharSortType.CIST_STAR;
		this.SetSortButtonList();
	}

	private void OnDisable()
	{
		BackButtonManager.CloseWindow(base.gameObject);
	}

	private void OnClose()
	{
		base.gameObject.SetActive(false);
	}

	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void SetData()
	{
		this._objectItemList.SendMessage("Initialize");
	}

	private void OnCompleteCharSave()
	{
		if (this._objectEventTrigger != null && this._objectEventTrigger.activeInHierarchy)
		{
			this._objectEventTrigger.SendMessage("UpdateData");
		}
		this.OnClose();
	}

	private void OnClickSortTypeButton(int _sortType)
	{
		this._charSortType = (CharSortType)_sortType;
		this.SetSortButtonList();
		// The list re-sorts by the chosen type and keeps the current selection.
		this._objectItemList.SendMessage("UpdateGridItem", (int)this._charSortType);
	}

	private void SetSortButtonList()
	{
		for (int i = 0; i < this._objectCharSortButtonList.Length; i++)
		{
			// Each sort button receives the active sort type.
			this._objectCharSortButtonList[i].SendMessage("SetSelectSortButton", (int)this._charSortType);
		}
	}
}
