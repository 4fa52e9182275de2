/*
 * Holds the state of a repeated smelting request: per-attempt gold and resource costs, the
 * requested count, the affordable cap and progress counters. SetRepeatData computes the cap from
 * inventory and gold and resets the requested count to it. The Minus and Plus methods then move
 * the count between 1 and that cap.
 */
using UnityEngine;

public class EquipSmeltingRepeatData {

	public int _currentRepeatCount;

	public int _repeatCount;

	public int _basicGoldCost;
	public int _resourceCode;
	public int _basicResourceCost;

	public int _maxRepeatAbleCount;

	public int _repeatAbleCountByGold;
	public int _repeatAbleCountByResource;

	public int _repeatSuccessCount;

	public bool _isUseRepeat;

	/// <summary>
	/// _maxRepeatAbleCount stays 0 until SetRepeatData runs, so IsAblePlusRepeatCount is false
	/// before then.
	/// </summary>
	public EquipSmeltingRepeatData(int _count = 0, int _goldCost = 0, int _needCode = 0, int _needCost = 0 )
	{
		_repeatCount = _count;
		_resourceCode = _needCode;
		_basicResourceCost = _needCost;

		_basicGoldCost = _goldCost;

		_repeatSuccessCount = 0;
	}

	public void SetRepeatData()
	{
		int _userResourceCount = ItemInvenManager.GetItemInvenCountByCode(ItemBasic.ItemType.RESOURCE, _resourceCode );

		int _userGold = UserDataManager.UserData.GetGold();

		// A zero gold cost means gold sets no limit and only the global max applies. Otherwise,
		// e.g., 1,050 gold at 200 per attempt gives min(max, 5).
		if( _basicGoldCost != 0 )
		{
			if( _userGold < _basicGoldCost 	)
			{
				_repeatAbleCountByGold = 0;
			}
			else
			{
				_repeatAbleCountByGold = Mathf.Min( EquipmentInfoData.GetSmeltingRepeatMaxCount(), ( _userGold / _basicGoldCost ));
			}
		}
		else
		{
			_repeatAbleCountByGold = EquipmentInfoData.GetSmeltingRepeatMaxCount();
		}

		
		if( _basicResourceCost != 0 )
		{
			if( _userResourceCount < _basicResourceCost )
			{
				_repeatAbleCountByResource = 0;
			}
			else
			{
				_repeatAbleCountByResource = Mathf.Min( EquipmentInfoData.GetSmeltingRepeatMaxCount(), ( _userResourceCount / _basicResourceCost ));
			}
		}
		else
		{
			_repeatAbleCountByResource = EquipmentInfoData.GetSmeltingRepeatMaxCount();
		}
		
		// The cap is the tighter of the two limits, and the requested count is overwritten with
		// it.
		_maxRepeatAbleCount = Mathf.Min( _repeatAbleCountByResource, _repeatAbleCountByGold );

		_repeatCount = _maxRepeatAbleCount;
	}


	public bool IsAbleMinusRepeatCount(  )
	{
		return ( 1 < _repeatCount ) ? true : false;
	}

	public void MinusRepeatOptionCount( int _count )
	{
		if( IsAbleMinusRepeatCount() == true )
		{
			// Clamped at 1, e.g. 3 minus 5 becomes 1. At a count of 1 or below nothing changes.
			_repeatCount = Mathf.Max(1, _repeatCount - _count );
		}
	}

	public bool IsAblePlusRepeatCount(  )
	{
		return ( _repeatCount < _maxRepeatAbleCount ) ? true : false;
	}
	
	public void PlusRepeatOptionCount( int _count )
	{	
		if( IsAblePlusRepeatCount() == true )
		{
			// Clamped at the cap, e.g. 8 plus 5 with a cap of 10 gives 10.
			_repeatCount = Mathf.Min(_maxRepeatAbleCount, _repeatCount + _count );
		}
	}
}
