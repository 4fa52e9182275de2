/*
 * One character slot in the inventory grid. Awake creates a character icon under the slot, makes
 * the slot the icon's event target and hides the icon. The grid must call SetEventTrigger before
 * any selection, because OnSelectTrigger sends OnSelectItem to that object. CreateInvenBasic fills
 * the icon from an inventory entry, and NoneInvenBasic shows the slot as empty.
 */
using UnityEngine;

public class GamePlayerInfoInvenGridItem : MonoBehaviour
{
	public GameObject _objectNull;

	private GameObject _objectInvenItemIcon;

	private GameObject _objectEventTrigger;

	private CharInvenBasic _charInvenBasic;

	/// <summary>
	/// Index reported upward on selection. It keeps the last value set, even after the slot has
	/// been emptied.
	/// </summary>
	private uint _managerSelectIndex;

	private void Awake()
	{
		Transform slotTransform = base.transform;
		_objectInvenItemIcon = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		Transform iconTransform = _objectInvenItemIcon.transform;
		iconTransform.parent = slotTransform;
		iconTransform.localScale = Vector3.one;
		iconTransform.localPosition = new Vector3(0f, 0f, 0f);
		// Events from the icon come back to this slot, where OnSelectTrigger handles them.
		_objectInvenItemIcon.SendMessage("SetEventTrigger", base.gameObject);
		_objectInvenItemIcon.SetActive(false);
	}

	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	private void CreateInvenBasic(CharInvenBasic _basic)
	{
		// The entry is stored before the null check, so it is kept even when no character data is
		// found.
		_charInvenBasic = _basic;
		CharBasic charBasic = _charInvenBasic.GetCharBasic();
		if (charBasic == null)
		{
			GameUtil.Log("ItemInvenGridItem - CreateCharInvenItem Char = null");
			return;
		}
		_objectInvenItemIcon.SetActive(true);
		_objectNull.SetActive(false);
		_objectInvenItemIcon.SendMessage("SetStar", charBasic);
		_objectInvenItemIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
		_objectInvenItemIcon.SendMessage("SetCharType", charBasic._type);
		_objectInvenItemIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
		// Sends the entry's level and the character's maximum level together, so the icon can show
		// both.
		_objectInvenItemIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), charBasic._growthInfo._maxLevel));
		OnSelectIndex(_managerSelectIndex);
	}

	private void NoneInvenBasic()
	{
		_charInvenBasic = null;
		_objectInvenItemIcon.SetActive(false);
		// _objectNull is switched on here. CreateInvenBasic hides it again.
		_objectNull.SetActive(true);
	}

	private void OnSelectIndex(uint _selectIndex)
	{
		_managerSelectIndex = _selectIndex;
	}

	private void OnSelectTrigger(uint _uniqueIndex)
	{
		// An empty slot reports the index it last stored, not one from a current entry.
		if (_charInvenBasic != null)
		{
			_managerSelectIndex = _charInvenBasic.GetIndex();
		}
		_objectEventTrigger.SendMessage("OnSelectItem", _managerSelectIndex);
	}
}
