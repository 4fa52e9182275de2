/*
 * One inventory cell. It creates its own item icon child in Awake, shows an ItemInvenBasic with
 * its count, and draws a line effect when the item's index equals the remembered selection. A
 * click reports the item's index to the event trigger, which rebroadcasts it to every cell through
 * OnSelectIndex.
 */
using UnityEngine;

public class ItemInvenGridItem : MonoBehaviour 
{
	public GameObject _objectLineEffect;								// 라인 이펙트
	GameObject 	_objectItemIcon 		= null;							// 아이콘
	GameObject 	_objectEventTrigger 	= null;
	InvenBasic	_invenBasic				= null;
	
	/// <summary>
	/// Last selection broadcast, kept so that a cell rebound while scrolling shows the right
	/// highlight.
	/// </summary>
	uint _itemSelectIndex			= 0;
	//---------------------------------------------------------------------------
	void Awake()
	{
		LoadInvenItemIcon();
	}
	
	//---------------------------------------------------------------------------
	void LoadInvenItemIcon()
	{
		Transform _thisTrans = transform;
		_objectItemIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		Transform _trans = _objectItemIcon.transform;
		_trans.parent = _thisTrans;
		_trans.localScale = Vector3.one;
		_trans.localPosition = new Vector3(0, 0, 0);
		// The icon's own collider is switched off, leaving clicks to this cell.
		_objectItemIcon.SendMessage("OnColliderEnabled", false);
		_objectItemIcon.SetActive(false);
	}

	void SetEventTrigger( GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	void CreateInvenBasic(InvenBasic _basic)
	{	
		_invenBasic = _basic;
		CreateItemInvenItem();
	}
	
	void NoneInvenBasic()
	{
		_invenBasic = null;
		_objectLineEffect.SetActive(false);
		_objectItemIcon.SetActive(false);
	}
	
	//---------------------------------------------------------------------------
	void CreateItemInvenItem()
	{	
		// Only ItemInvenBasic entries can be shown. Any other InvenBasic is logged, and the icon
		// keeps its previous state.
		ItemInvenBasic _itemInvenBasic = _invenBasic as ItemInvenBasic;
		_objectLineEffect.SetActive(false);
		
		if(_itemInvenBasic == null)
		{
			GameUtil.Log("ItemInvenGridItem :: CreateItemInvenItem _itemInvenBasic == null : " + _invenBasic.GetIndex());
		}
		else
		{
			_objectItemIcon.SetActive(true);
			_objectItemIcon.SendMessage("SetItemInvenBasic", _itemInvenBasic);
			_objectItemIcon.SendMessage("SetItemCount", _itemInvenBasic.GetCount());
			// Reapplies the stored selection to the newly bound item.
			OnSelectIndex(_itemSelectIndex);
		}
	}
	//---------------------------------------------------------------------------
	void OnSelectIndex(uint _selectIndex)
	{
		// Cleared first, so only a match turns the effect back on.
		_objectLineEffect.SetActive(false);
		_itemSelectIndex = _selectIndex;
		if(_invenBasic != null && _invenBasic.GetIndex() == _itemSelectIndex)
		{
			_objectLineEffect.SetActive(true);
		}
	}
	
	//---------------------------------------------------------------------------
	public void OnClickItem()
	{
		if(_invenBasic != null)
		{
			// The click records this cell's index locally before the trigger rebroadcasts it.
			_itemSelectIndex = _invenBasic.GetIndex();
			_objectEventTrigger.SendMessage("OnSelectItem", _itemSelectIndex);
		}
	}

}
