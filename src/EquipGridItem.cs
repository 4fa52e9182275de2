/*
 * Draws one equipment inventory cell. Awake creates a child equipment icon. SetEquipInvenBasic
 * fills in the icon, grade marker, grade background and enhancement level, then either the random
 * option rows in mount mode or a sale or disassembly value in the other modes. SetValueType
 * changes the mode and redraws the current item. Every redraw ends by reapplying the selection
 * list, which highlights the cell when its item index is in that list. A click unequips an
 * equipped item and then reports its index to the event trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipGridItem : MonoBehaviour
{
	public GameObject _objectSelectCheck = null;
	public GameObject _objectLineEffect = null;
	public GameObject _objectResouceIcon = null;		
	public GameObject _objectResouceValue = null;
	public UILabel _valueLabel = null;
	public GameObject _objectSort = null;
	
	public Color _greenTop;
	public Color _greenBot;
	public Color _redTop;
	public Color _redBot;
	public Color _whiteTop;
	public Color _whiteBot;

	public Vector3 _equipIconPos;
	public Vector3 _equipIconScale;
	public GameObject _objectEquipLevel = null;
	public GameObject _objectMainGradeIcon = null;
	public GameObject _objectMainGradeBackground = null;
	public GameObject[] _objectRanOptionList = null;
	private GameObject _objectEquipIcon = null;

	/// <summary>
	/// Filled in Awake and used as the resource icon in sell mode.
	/// </summary>
	string _goldIcon = string.Empty;

	GameObject	_objectEventTrigger	= null;
	CharBasic	_targetCharBasic	= null;
	EquipInvenBasic _equipInvenBasic= null;
	List<uint>	_selectIndexList	= null;
	InvenManagementType _managementType = InvenManagementType.IMT_EQUIP_MOUNT;
	
	void Awake()
	{
		_goldIcon = ElementResourceData.GetElementResourceIconPath(7);

		// One icon is created per cell and reused for every item shown in it; its collider is
		// turned off and it stays hidden until an item is assigned.
		_objectEquipIcon = GameObject.Instantiate(Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform tfObject = _objectEquipIcon.transform;
		tfObject.parent = this.transform;
		tfObject.localPosition = _equipIconPos;
		tfObject.localScale = _equipIconScale;
		_objectEquipIcon.SendMessage("OnColliderEnabled",false);
		_objectEquipIcon.SetActive(false);
	}

	/// <summary>
	/// Clearing the target means a cell shown again later without SetTargetCharBasic marks every
	/// item as usable.
	/// </summary>
	void OnDisable()
	{
		_targetCharBasic = null;
	}
	
	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	
	void SetTargetCharBasic(CharBasic _basic)
	{
		_targetCharBasic = _basic;
	}
	
	void SetEquipInvenBasic(EquipInvenBasic _basic)
	{
		_equipInvenBasic = _basic;

		if(_equipInvenBasic != null)
		{
			_objectEquipIcon.SetActive(true);
			_objectEquipIcon.SendMessage("SetUniqueIndex", _equipInvenBasic.GetIndex());
			// The icon gets whatever trigger is set at this moment, so SetEventTrigger must come
			// before SetEquipInvenBasic for the icon to report to it.
			_objectEquipIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
			_objectEquipIcon.SendMessage("SetEquipInvenBasic", _equipInvenBasic);
			_objectEquipIcon.SendMessage("SetEquipmentBasic", _equipInvenBasic.GetBasic());
			_objectEquipIcon.SendMessage("DisableEquipmentGrade");
			_objectMainGradeIcon.SetActive(true);
			_objectMainGradeIcon.SendMessage("SetIconGrade", _equipInvenBasic.GetBasic()._mainBasic._basicGrade);
			_objectMainGradeBackground.SetActive(true);
			_objectMainGradeBackground.SendMessage("SetBackgroundGrade", _equipInvenBasic.GetBasic()._mainBasic._basicGrade);

			// A positive enhancement level is shown as text such as "+3"; zero hides the level
			// label.
			if(_equipInvenBasic.GetBasic()._subBasic._powerGrade > 0)
			{
				_objectEquipLevel.SetActive(true);
				_objectEquipLevel.SendMessage("SetText", string.Format("+{0}", _equipInvenBasic.GetBasic()._subBasic._powerGrade));
			}
			else
			{
				_objectEquipLevel.SetActive(false);
			}

			if(_managementType == InvenManagementType.IMT_EQUIP_MOUNT)
			{
				_objectSelectCheck.SetActive(false);
				_objectEquipIcon.SendMessage("SetDisable", false);
				
				_objectLineEffect.SetActive(false);

				_objectResouceIcon.SetActive(false);
				_objectResouceValue.SetActive(false);
				
				if (_targetCharBasic != null)
				{
					// Usability is checked against the target character; with no target the item
					// is shown as usable.
					_objectEquipIcon.SendMessage("SetUsable", EquipInvenManager.IsMountableEquipByEquipmentAndCharBasic(_equipInvenBasic.GetBasic(), _targetCharBasic));
				}
				else
				{
					_objectEquipIcon.SendMessage("SetUsable", true);
				}

				List<int> randomOption = _equipInvenBasic.GetBasic()._subBasic.GetEquipRandomOptions();
				// Rows are turned on for each random option and rows beyond the option count are
				// hidden; _objectRanOptionList must hold at least as many rows as there
				// are options.
				for (int i = randomOption.Count, length = _objectRanOptionList.Length; i < length; ++i)
				{
					_objectRanOptionList[i].SetActive(false);
				}
				for (int i = 0, randomOptionCount = randomOption.Count; i < randomOptionCount; ++i)
				{
					_objectRanOptionList[i].SetActive(true);
					_objectRanOptionList[i].SendMessage("SetRandomOptionIndex", i);
					_objectRanOptionList[i].SendMessage("SetEquipmentBasic", _equipInvenBasic.GetBasic());
				}
			}
			else
			{
				for (int i = 0, length = _objectRanOptionList.Length; i < length; ++i)
				{
					_objectRanOptionList[i].SetActive(false);
				}

				_objectResouceIcon.SetActive(true);
				_objectResouceValue.SetActive(true);
				
				// The value label gradient is set to white on every redraw outside mount mode.
				_valueLabel.gradientTop = _whiteTop;
				_valueLabel.gradientBottom = _whiteBot;
				
				EquipGrowthBasic equipGrowthBasic = _equipInvenBasic.GetBasic().GetEquipGrowthBasic();
				
				// Sell mode shows the gold icon and sale value; every other non-mount mode shows
				// the disassembly resource and amount, and if that resource code is not found the
				// icon and label keep their earlier content.
				if(_managementType == InvenManagementType.IMT_SELL)
				{
					_objectResouceIcon.SendMessage("ChangeSpriteByPath", _goldIcon);
					_objectResouceIcon.SendMessage("MakePixelPerfect");

					_valueLabel.text = equipGrowthBasic._saleGoldValue.ToString();
				}
				else
				{
					ResourcesBasic basic = ResourcesData.GetResourcesBasicByCode(equipGrowthBasic._disassembleResourceCode);
					if(basic != null)
					{
						_objectResouceIcon.SendMessage("ChangeSpriteByPath", basic._imageSmallIcon);
						_objectResouceIcon.SendMessage("MakePixelPerfect");

						_valueLabel.text = equipGrowthBasic._disassembleResourceValue.ToString();
					}
				}

				_objectSort.SendMessage("Sort");
				_objectEquipIcon.SendMessage("SetUsable", true);
			}

			// Reapplying the stored selection after each redraw keeps the highlight correct after
			// a mode change or a new item.
			SetSelectIndexList(_selectIndexList);
		}
		else
		{
			SetEmpty();
		}
	}
	
	void SetEmpty()
	{
		_equipInvenBasic = null;
		
		_objectEquipIcon.SetActive(false);
		_objectEquipLevel.SetActive(false);
		_objectMainGradeIcon.SetActive(false);
		_objectMainGradeBackground.SetActive(false);
		_objectResouceIcon.SetActive(false);
		_objectSelectCheck.SetActive(false);
		_objectResouceValue.SetActive(false);
		_objectLineEffect.SetActive(false);

		for (int i = 0, length = _objectRanOptionList.Length; i < length; ++i)
		{
			_objectRanOptionList[i].SetActive(false);
		}
	}
	
	void SetValueType(InvenManagementType _type)
	{
		_managementType = _type;
		SetEquipInvenBasic(_equipInvenBasic);
	}

	/// <summary>
	/// If the item's index is in the list, sell and disassemble modes dim the icon and show the
	/// line effect and check mark, while other modes show only the line effect. The first match
	/// returns. With no match, or no list, the icon is undimmed and both markers are hidden.
	/// </summary>
	void SetSelectIndexList(List<uint> _list)
	{
		_selectIndexList = _list;
		
		if(_selectIndexList != null && _equipInvenBasic != null)
		{
			for(int i=0; i<_selectIndexList.Count; ++i)
			{
				if(_selectIndexList[i] == _equipInvenBasic.GetIndex())
				{
					if(_managementType == InvenManagementType.IMT_SELL || _managementType == InvenManagementType.IMT_DISASSEMBLE)
					{
						_objectEquipIcon.SendMessage("SetDisable", true);
						_objectLineEffect.SetActive(true);
						_objectSelectCheck.SetActive(true);
					}
					else
					{
						_objectEquipIcon.SendMessage("SetDisable", false);
					    _objectLineEffect.SetActive(true);
					    _objectSelectCheck.SetActive(false);
					}
					
					return;
				}
			}
		}
		
		if(_equipInvenBasic != null)
		{
			// SetDisable is only sent while the icon is active, that is after an item has been
			// shown.
			if (_objectEquipIcon.activeSelf)
			{
				_objectEquipIcon.SendMessage("SetDisable", false);
			}
		}

		_objectSelectCheck.SetActive(false);
		_objectLineEffect.SetActive(false);
	}
	
	public void OnClickEquipIcon()
	{
		if(_objectEventTrigger == null)
			return;
		if(_equipInvenBasic == null)
			return;
		
		// An equipped item is first set back to the normal state and its icon refreshed, and only
		// then is its index reported to the trigger.
		if(_equipInvenBasic.GetState() == (byte)EquipInvenState.EQUIP)
		{
			EquipInvenManager.SetEquipInvenState(_equipInvenBasic.GetIndex(),(byte)EquipInvenState.NORMAL);
			if(_objectEquipIcon.activeSelf)
				_objectEquipIcon.SendMessage("SetEquipInvenBasic", _equipInvenBasic);
		}

		_objectEventTrigger.SendMessage("SelectEquipInvenItem", _equipInvenBasic.GetIndex());
	}
}
