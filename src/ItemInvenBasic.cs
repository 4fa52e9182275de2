/*
 * Holds one inventory item entry: its inherited index, item code, count, category and state byte,
 * with plain getters and setters. For category 1 it also caches the resources definition found by
 * code, which IsEquipPieceSummon reads.
 */
using UnityEngine;

public class ItemInvenBasic : InvenBasic
{
	/// <summary>
	/// Item inventory categories, as ItemCategoryType.
	/// </summary>
	public enum InvenBasicType
	{
		ST_RESOURCES = (int)ItemCategoryType.ICT_RESOURCES
	}

	/// <summary>
	/// An item's state, as the global ItemInvenState.
	/// </summary>
	public enum ItemInvenState
	{
		ST_NONE = (int)global::ItemInvenState.IIS_NORMAL,
		ST_NEW = (int)global::ItemInvenState.IIS_NEW
	}

	protected int 						_code;
	protected int 						_count;
	protected int 						_category;
	protected byte 						_state;

	private ResourcesBasic				_resourcesBasic;

	public ItemInvenBasic(uint _i, int _c, int _co, int _ic, byte _s)
	{
		_index = _i;
		_code = _c;
		_count = _co;
		_category = _ic;
		_state = _s;

		// Only category 1 looks up a resources definition; for every other category
		// _resourcesBasic stays null, so IsEquipPieceSummon returns false for them.
		if(_category == 1)
		{
			_resourcesBasic = ResourcesData.GetResourcesBasicByCode(_code);
		}

		_invenItemType = InvenItemType.IIT_ITEM;
	}

	public int GetCode()
	{
		return _code;
	}

	public int GetCount()
	{
		return _count;
	}

	public int GetCategory()
	{
		return _category;
	}

	public byte GetState()
	{
		return _state;
	}

	public void SetState(byte _s)
	{
		_state = _s;
	}

	public void AddCount(int _co)
	{
		_count += _co;
	}

	public void SetCount(int _co)
	{
		_count = _co;
	}

	public bool IsEquipPieceSummon()
	{
		if(_resourcesBasic == null)
		{
			return false;
		}

		// True only for an RT_EQUIP_PIECE resource whose count reaches _magicValue1, e.g. count 12
		// against 10 gives true and count 9 gives false.
		if(_resourcesBasic._resourceType != (int)ResourcesType.RT_EQUIP_PIECE)
		{
			return false;
		}
		else if(_count < (int)_resourcesBasic._magicValue1)
		{
			return false;
		}

		return true;
	}
}
