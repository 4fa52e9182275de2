/*
 * In world-boss and world-boss training modes, hides every listed object of a non-owner character
 * except the drag mark; in any other mode, or for the owner, InactiveObject hides nothing. The
 * enum values index _objectInactiveArray, so the array must hold the seven objects in enum order.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleCharInactiveObject : MonoBehaviour {
	
	private enum BattleCharInactiveObjectType
	{
		BCIOT_SHADOW,
		BCIOT_COST,
		BCIOT_DISABLED,
		BCIOT_DRAGMARK,
		BCIOT_HEALTH,
		BCIOT_SEQUENCE,
		BCIOT_BUFF
	};
	
	public GameObject[] _objectInactiveArray;
	private bool _isOwner = true;
	
	private List<int> _inactiveTypeList = new List<int>();

	void SetOwner(bool _isOwner){
		this._isOwner = _isOwner;
	}
	
	void InactiveObject(){
		
		SetInavtiveList();
		
		for (int i = 0, max = _inactiveTypeList.Count; i < max ; ++i){
			_objectInactiveArray[_inactiveTypeList[i]].SetActive(false);
		}
	}
	
	private void SetInavtiveList()
	{
		// Cleared first so repeated calls do not add indexes twice.
		_inactiveTypeList.Clear();
		switch ((BattleModeType)BattlePlayManager.GetBattleModeType())
		{
			case BattleModeType.BATTLE_MODE_WORLD_BOSS:
			case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
				if (_isOwner == false)
				{
					for (int _type = (int)BattleCharInactiveObjectType.BCIOT_SHADOW; 
							 _type <= (int)BattleCharInactiveObjectType.BCIOT_BUFF;
							 ++_type)
					{
						if (_type == (int)BattleCharInactiveObjectType.BCIOT_DRAGMARK)
						{
							continue;
						}
					
						_inactiveTypeList.Add((int)_type);
					}
				}
				break;
		}
	}
}
