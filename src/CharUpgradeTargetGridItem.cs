/*
 * Shows one evolution target together with its row of material slots. SetData looks up the target;
 * SetStuffChar then lays out and fills one slot per required material, and SetTargetChar fills the
 * target icon. SetGrowInventory and SetItemList must supply the two peer objects beforehand,
 * because selection, auto-select and material removal are relayed to them by SendMessage.
 * _stuffIndexList is the growth data's own material list, so removing a material here also changes
 * that request data.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharUpgradeTargetGridItem : MonoBehaviour
{
	public GameObject _objectSelectIcon;
	public GameObject[] _objectStuffIconArray;
	public Transform _transformTargetCharIcon;
	public GameObject _objectCautionIcon;
	/// <summary>
	/// Number of material slots in use, set by SetStuffChar from the growth info. It stays 0 until
	/// then, so OnDisable and UnSelectItem touch no slot before data arrives.
	/// </summary>
	private int _maxStuffCount;

	private GameObject _objectItemList;
	private GameObject _objectInventory;
	private GameObject _objectTargetCharIcon;

	private CharBasic _targetCharBasic;
	private CharInvenBasic _targetCharInvenBasic;
	private CharGrowthUpRequestData _growthUpData;
	private List<uint> _stuffIndexList;

	/// <summary>
	/// Half the distance between the centres of neighbouring material slots.
	/// </summary>
	float _stuffIconDistance = 50.0f;

	//=========================================================================================
	void Awake()
	{
		_objectTargetCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform transformIcon = _objectTargetCharIcon.transform;
		transformIcon.parent = _transformTargetCharIcon;
		transformIcon.localScale = Vector3.one;
		transformIcon.localPosition = Vector3.zero;
		_objectTargetCharIcon.SendMessage("OnColliderEnabled", false);
		_objectTargetCharIcon.SetActive(false);
	}

	//==========================================================================================
	void OnDisable()
	{
		for(int i = 0; i < _maxStuffCount; ++i)
		{
			// Checks the bound so an index past the slot array is skipped.
			if(i >= _objectStuffIconArray.Length || !_objectStuffIconArray[i].activeInHierarchy)
			{
				continue;
			}
			_objectStuffIconArray[i].SendMessage("SetInvenIndex",  GameUtil.ParseUInt(0));
		}
	}

	//==========================================================================================
	public void OnClickAutoSelect()
	{
		// If this target is not yet selected, it first asks the item list to select it. It then
		// requests from the inventory as many materials as the growth data still needs; a count of
		// 0 or less sends nothing.
		if (_objectSelectIcon.activeInHierarchy == false)
		{
			OnSelectItem();
		}

		int requireCount = _growthUpData.GetRequireUpgradeAutoSelectCount();

		if (requireCount > 0)
		{
			_objectInventory.SendMessage("OnUpgradeStuffAutoSelect", requireCount);
		}
	}

	//==========================================================================================
	public void OnClickTargetCharInfo()
	{
		if (_targetCharInvenBasic == null)
		{
			return;
		}
		_objectItemList.SendMessage("OnSelectStuffCharInfoByInvenIndex", _targetCharInvenBasic.GetIndex());
	}

	//==========================================================================================
	public void OnSelectItem()		//invoked by target icon
	{
		if(_objectItemList != null
		   && _objectItemList.activeInHierarchy)
		{
			_objectItemList.SendMessage("OnSelectItem", _targetCharInvenBasic.GetIndex());
		}
	}

	//==========================================================================================
	void SelectItem(uint _invenIndex)
	{
		if (_targetCharInvenBasic == null)
		{
			return;
		}

		// Every target receives this call with the selected index. Only the matching target shows
		// its mark, and all the others unselect.
		bool isSelect = _invenIndex == _targetCharInvenBasic.GetIndex();
		
		if (isSelect)
		{
			_objectSelectIcon.SetActive(true);
		}
		else
		{
			UnSelectItem();
		}

		SetFocus(isSelect);

	}

	//==========================================================================================
	void SetFocus(bool _isSelect)
	{
		for(int i = 0, cnt = _objectStuffIconArray.Length; i < cnt; ++i)
		{
			if(i >= _objectStuffIconArray.Length || !_objectStuffIconArray[i].activeInHierarchy)
			{
				continue;
			}
			_objectStuffIconArray[i].SendMessage("SetFocus", false);
		}

		// Focus goes to the first empty slot, whose index equals the number of chosen materials:
		// with 3 slots and 1 material, slot 1 gets focus. A full list focuses no slot.
		if (_isSelect && _maxStuffCount > _stuffIndexList.Count)
		{
			_objectStuffIconArray[_stuffIndexList.Count].SendMessage("SetFocus", true);
		}
	}

	//==========================================================================================
	void SetGrowInventory(GameObject _objectInventory)
	{
		this._objectInventory = _objectInventory;
	}

	//==========================================================================================
	void SetItemList(GameObject _objectItemList)
	{
		this._objectItemList = _objectItemList;
	}

	//==========================================================================================
	void SetData(CharGrowthUpRequestData _data)
	{
		_growthUpData = _data;
		// If the lookup fails, the item keeps whatever slots and icon it showed before.
		_targetCharInvenBasic = CharInvenManager.GetCharInvenByIndex(_data.TargetIndex);

		if (_targetCharInvenBasic == null)
		{
			GameUtil.Log("CharUpgradeTargetGridItem CharInvenBasic is null InvenIndex : " + _data.TargetIndex);
			return;
		}

		// Assigned by reference, so later removals also edit the material list of _data.
		_stuffIndexList = _data._stuffList;
		SetStuffChar();
		SetTargetChar();
		_objectSelectIcon.SetActive(false);
	}

	//==========================================================================================
	void SetTargetChar()
	{
		_targetCharBasic = _targetCharInvenBasic.GetCharBasic();
		
		if (_targetCharBasic == null)
		{
			// Clearing both fields makes later calls that check _targetCharInvenBasic return
			// early.
			_targetCharBasic = null;
			_targetCharInvenBasic = null;
			GameUtil.Log("CharUpgradeTargetGridItem CharBasic is null");
			return;
		}

		_objectTargetCharIcon.SetActive(true);

		_objectTargetCharIcon.SendMessage("SetUniqueIndex", _targetCharInvenBasic.GetIndex());
		_objectTargetCharIcon.SendMessage("SetStar", _targetCharBasic);
		_objectTargetCharIcon.SendMessage("SetCharPath", _targetCharInvenBasic.GetCharDesignBasic()._uiIconImageName);
		_objectTargetCharIcon.SendMessage("SetCharType", _targetCharBasic._type);
		_objectTargetCharIcon.SendMessage("SetLevelByData", new IconLevelData(_targetCharInvenBasic.GetLevel(), _targetCharBasic._growthInfo._maxLevel));
		// The target icon appears disabled until the growth data reports that its materials are
		// complete.
		_objectTargetCharIcon.SendMessage("SetDisable", !_growthUpData.IsMaxUpgradeStuff());
		_objectTargetCharIcon.SendMessage("SetSkillLevel", _targetCharInvenBasic.GetTotalSkillLevel());
		_objectTargetCharIcon.SendMessage("SetRune", _targetCharInvenBasic);

		_objectCautionIcon.SetActive(_targetCharBasic.IsCombinationChar());
	}

	//==========================================================================================
	void SetStuffChar()
	{
		CharGrowthBasic charGrowthBasic = _targetCharInvenBasic.GetGrowthInfo();
		if (charGrowthBasic == null) return;
		int growResourceCount = charGrowthBasic._growResourceCharCount;

		// A count outside the range from 1 to the number of slot objects is logged, and the slots
		// are left as they were.
		if (growResourceCount <= 0 || growResourceCount > _objectStuffIconArray.Length)
		{
			GameUtil.Log("_charGrowthBasic._growResourceCharCount is Invaild // Count : " + charGrowthBasic._growResourceCharCount);
			return;
		}
		_maxStuffCount = growResourceCount;

		// Slots are centred on x=0 and spaced 2*_stuffIconDistance apart: three slots give
		// firstPos 100 and positions of -100, 0 and 100.
		float firstPos = (_maxStuffCount - 1) * _stuffIconDistance;

		for(int i = 0, cnt = _objectStuffIconArray.Length; i < cnt; ++i)
		{
			if(i >= _maxStuffCount)
			{
				_objectStuffIconArray[i].SetActive(false);
				continue;
			}
			
			_objectStuffIconArray[i].SetActive(true);
			_objectStuffIconArray[i].transform.localPosition = new Vector3(-firstPos + i * _stuffIconDistance * 2, 0.0f, 0.0f);

			// Slots beyond the chosen materials receive index 0.
			uint stuffIndex = (uint)(i < _stuffIndexList.Count ? _stuffIndexList[i] : 0);
			_objectStuffIconArray[i].SendMessage("SetInvenIndex", stuffIndex);
			_objectStuffIconArray[i].SendMessage("SetEventTrigger", gameObject);

			if (stuffIndex != 0)
				_objectStuffIconArray[i].SendMessage("SetIncludeWarning", true);
		}
		
		SetFocus(true);
	}

	//==========================================================================================
	void UnSelectItem()
	{
		_objectSelectIcon.SetActive(false);

		// When every slot is filled, the chosen materials stay on screen; otherwise all active
		// slots are blanked.
		if (_stuffIndexList.Count != _maxStuffCount)
		{
			for(int i = 0; i < _maxStuffCount; ++i)
			{
				if(!_objectStuffIconArray[i].activeInHierarchy)
				{
					continue;
				}
				_objectStuffIconArray[i].SendMessage("SetInvenIndex",  GameUtil.ParseUInt(0));
			}
		}
	}

	//==========================================================================================
	void OnUnSelectStuff(uint _uniqueIndex)
	{
		if (_objectSelectIcon.activeInHierarchy == false)
		{
			OnSelectItem();
		}

		// Tells the inventory to unselect the material and refresh this target's grid entry, at
		// most once even if the index is listed twice.
		for (int i = 0; i < _stuffIndexList.Count; ++i)
		{
			if (_stuffIndexList[i] == _uniqueIndex)
			{
				_objectInventory.SendMessage("OnUnSelect", _stuffIndexList[i]);
				_objectInventory.SendMessage("UpdateEvolutionGridItem", _targetCharInvenBasic.GetIndex());
				break;
			}
		}
		if (_stuffIndexList.Contains(_uniqueIndex))
		{
			// Readiness is read before the removal. If the list was full, removing one material
			// makes it incomplete, so the item list recounts ready targets and the target icon is
			// disabled again.
			bool isReady = _stuffIndexList.Count == _maxStuffCount;
			_stuffIndexList.Remove(_uniqueIndex);

			if (isReady)
			{
				_objectItemList.SendMessage("SetReadyCount");
				_objectItemList.SendMessage("SetCurrencyButton");
				_objectTargetCharIcon.SendMessage("SetDisable", !_growthUpData.IsMaxUpgradeStuff());
			}
		}

		// Rebuilds the slots so the remaining materials close the gap left by the removed one.
		SetStuffChar();
	}

	//==========================================================================================
	void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
	{
		_objectItemList.SendMessage("OnSelectStuffCharInfoByInvenIndex", _uIndex);
	}

	//==========================================================================================
	void SetAllAutoSelect(uint _curSelectInvenIndex)
	{
		if (_targetCharInvenBasic == null)
		{
			return;
		}

		// Sent to every target; only the target matching the current selection selects itself and
		// auto-selects.
		if (_curSelectInvenIndex != _targetCharInvenBasic.GetIndex())
		{
			return;
		}

		OnSelectItem();
		OnClickAutoSelect();
	}
}
