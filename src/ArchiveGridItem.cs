/*
 * Draws one reusable row of the archive list. It holds an item icon created at runtime and fills
 * or blanks its parts depending on whether the list gives it an item. Clicks and icon triggers are
 * forwarded to the event trigger object set by SetEventTrigger, which the list sets to itself. The
 * highlight line shows only when the row's inventory index equals the last selected index.
 */
using UnityEngine;

public class ArchiveGridItem : MonoBehaviour
{
	public GameObject	_objectNull;
	public GameObject	_objectLineEffect;
	public GameObject	_objectBack;
	public GameObject	_objectCollider;
	public GameObject	_objectButton;
	public UILabel		_labelTitle;
	public UILabel		_labelHelp;

	GameObject			_objectItemIcon;
	GameObject			_objectEventTrigger;
	ItemInvenBasic		_itemInvenBasic;
	/// <summary>
	/// Last selected inventory index sent by the list. The list uses 0 when nothing is selected.
	/// </summary>
	uint				_selectIndex;
	
	
	void Awake()
	{
		// Creates the icon as a child at 0.8 scale, offset to the left. This row becomes the
		// icon's event trigger, and the icon's collider is turned off. The icon stays hidden until
		// an item is assigned.
		_objectItemIcon = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
		Transform	tempTransform = _objectItemIcon.transform;
		tempTransform.parent = gameObject.transform;
		tempTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		tempTransform.localPosition = new Vector3(-268, 0, 0);
		tempTransform.SendMessage("SetEventTrigger", gameObject);
		tempTransform.SendMessage("OnColliderEnabled", false);
		tempTransform.gameObject.SetActive(false);
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	
	/// <summary>
	/// Shows the row's parts and fills the icon, the title and the help text. In help text "$"
	/// becomes a space and "^" becomes a line break. The button label depends on the item:
	/// select-type random boxes and resources share one text, and other random boxes use another.
	/// </summary>
	void CreateInvenBasic(ItemInvenBasic _basic)
	{
		_itemInvenBasic = _basic;
		
		_objectNull.SetActive(false);
		_objectLineEffect.SetActive(false);
		_objectItemIcon.SetActive(true);
		_objectButton.SetActive(true);
		_objectBack.SetActive(true);
		_labelTitle.gameObject.SetActive(true);
		_labelHelp.gameObject.SetActive(true);
		
		if(_itemInvenBasic == null)
		{
			GameUtil.Log("ItemInvenGridItem :: CreateItemInvenItem _itemInvenBasic == null");
		}
		else
		{
			// This depends on OnSelectIndex running first, which is the order the list sends them
			// in.
			if(_selectIndex == _itemInvenBasic.GetIndex())
				_objectLineEffect.SetActive(true);

			_objectItemIcon.SendMessage("SetUniqueIndex", _itemInvenBasic.GetIndex());
			_objectItemIcon.SendMessage("SetItemInvenBasic", _itemInvenBasic);
			_objectItemIcon.SendMessage("SetItemCount", _itemInvenBasic.GetCount());

			if(_itemInvenBasic.GetCategory() == (byte)ItemInvenCategoryType.IIC_RANDOMBOX)
			{				
				RandomBoxBasic	temp = RandomBoxData.GetRandomBoxBasic(_itemInvenBasic.GetCode());
				if(temp != null)
				{
					_labelTitle.text = temp._name;
					_labelHelp.text = temp._help.Replace("$", " ").Replace("^", "\n");

					if(temp._randomBoxUseType == (byte)RandomBoxUseType.RBUT_SELECT)
						_objectButton.SendMessage("SetText", LocalTextData.GetLocalText(10175));
					else
						_objectButton.SendMessage("SetText", LocalTextData.GetLocalText(1043));
				}
			}
			else
			{
				ResourcesBasic		temp = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
				if(temp != null)
				{
					_labelTitle.text = temp._name;
					_labelHelp.text = temp._help.Replace("$", " ").Replace("^", "\n");
				}
				_objectButton.SendMessage("SetText", LocalTextData.GetLocalText(10175));
			}
		}
	}

	/// <summary>
	/// Turns the row into an empty slot for positions past the end of the list.
	/// </summary>
	void NoneInvenBasic()
	{
		_objectNull.SetActive(true); 
		_objectItemIcon.SetActive(false);
		_objectButton.SetActive(false);
		_objectBack.SetActive(false);
		_objectLineEffect.SetActive(false);
		_labelTitle.gameObject.SetActive(false);
		_labelHelp.gameObject.SetActive(false);
	}

	void OnSelectTrigger(uint _index)
	{
		_objectEventTrigger.SendMessage("OnSelectItem", _index);
	}


	/// <summary>
	/// Clears the highlight first, so that rows without an item or with a different index stay
	/// unlit.
	/// </summary>
	void OnSelectIndex(uint _index)
	{
		_objectLineEffect.SetActive(false);			
		_selectIndex = _index;

		if(_itemInvenBasic == null)
			return;
		if(_itemInvenBasic.GetIndex() == _selectIndex)
			_objectLineEffect.SetActive(true);
	}

	/// <summary>
	/// Selects this row's item, then asks for it to be used. Random boxes also have their state set
	/// to normal.
	/// </summary>
	public void ReceiveClick()
	{
		_objectEventTrigger.SendMessage("OnSelectItem", (uint)_itemInvenBasic.GetIndex());
		_objectEventTrigger.SendMessage("ReceiveButton");
		
		if(_itemInvenBasic.GetCategory() == (byte)ItemInvenCategoryType.IIC_RANDOMBOX)
		{
			_itemInvenBasic.SetState((byte)ItemInvenStateType.IIS_NORMAL);
		}		
	}
	/// <summary>
	/// Selects the item and passes the trigger on to the icon.
	/// </summary>
	public void ColliderClick()
	{
		_objectEventTrigger.SendMessage("OnSelectItem", (uint)_itemInvenBasic.GetIndex());
		_objectItemIcon.SendMessage("OnSelectTrigger");
	}
}
