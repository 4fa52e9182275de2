/*
 * Shows one character slot in an upgrade selection grid. Awake builds a hidden character icon as a
 * child. SetInvenIndex looks up the inventory entry, and CreateButton pushes that entry's data
 * into the icon through SendMessage. A click on the slot is forwarded to the event trigger object
 * as OnSelectTrigger with the inventory index. The trigger has to be set before SetInvenIndex,
 * because CreateButton hands the stored trigger on to the icon at that moment.
 */
using UnityEngine;
using System;

public class CharUpgradeGridItem : MonoBehaviour
{
	public GameObject _objectState;
	public GameObject _objectSelect;

	private GameObject _objectCharIcon;
	private GameObject _objectEventTrigger;

	public Vector3 _iconPos = Vector3.zero;
	public Vector3 _iconScale = Vector3.one;

	private CharInvenBasic _charInvenBasic;

	//=========================================================================================
	void Awake()
	{
		// The icon takes _iconPos and _iconScale as they are when Awake runs, so changing those
		// fields later does not move an icon that is already built.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform transformIcon = _objectCharIcon.transform;
		transformIcon.parent = transform;
		transformIcon.localScale = _iconScale;
		transformIcon.localPosition = _iconPos;
		_objectCharIcon.SetActive(false);
	}

	//=========================================================================================
	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	//=========================================================================================
	void SetInvenIndex(uint _invenIndex)
	{
		// Index 0 stands for an empty slot, so the state mark, the selection mark and the icon are
		// all hidden.
		if(_invenIndex == 0)
		{
			SetEmpty();
		}
		else
		{
			_objectCharIcon.SetActive(true);

			_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_invenIndex);
			if(_charInvenBasic == null)
			{
				GameUtil.Log("CharGridItem - SetInvenIndex Inven = null");
				return;
			}

			CreateButton();
		}
	}

	//==========================================================================================
	void SetSelect(bool _isSelect)
	{
		_objectSelect.SetActive(_isSelect);
	}

	//=========================================================================================
	void SetEmpty()
	{
		_objectState.SetActive(false);
		_objectSelect.SetActive(false);
		_objectCharIcon.SetActive(false);
	}

	//==========================================================================================
	void CreateButton()
	{
		if (_charInvenBasic == null)
		{
			return;
		}

		CharBasic charBasic = _charInvenBasic.GetCharBasic();
		if (charBasic == null)
		{
			SetEmpty();
			GameUtil.Log("CharGridItem - CreateButton Char 1 = null");
			return;
		}

		_objectState.SetActive(true);

		// Each setter is found by method name on the icon's components, so renaming a receiver
		// makes SendMessage log a missing-receiver error at run time instead of failing to
		// compile.
		_objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
		_objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
		_objectCharIcon.SendMessage("SetStar", charBasic);
		_objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
		_objectCharIcon.SendMessage("SetCharType", charBasic._type);
		_objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
		_objectCharIcon.SendMessage("SetDisable", false);
		_objectCharIcon.SendMessage("SetUsable", true);
		_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), charBasic._growthInfo._maxLevel));
		_objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
		_objectCharIcon.SendMessage("SetRune", _charInvenBasic);
	}

	//==========================================================================================
	public void OnClickCharIcon()
	{
		if (_objectEventTrigger == null)
		{
			return;
		}

		// Nothing is sent when no inventory entry was found or its index is 0, so clicking an
		// empty slot has no effect.
		uint invenIndex = 0;
		if (_charInvenBasic != null)
		{
			invenIndex = _charInvenBasic.GetIndex();
			if (invenIndex != 0)
			{
				_objectEventTrigger.SendMessage("OnSelectTrigger", invenIndex);
			}
		}
	}
}
