/*
 * Shows a character's two equipment slots. Awake creates one equipment icon per slot under
 * _iconParent, tagged with indexes 1 and 2. SetSlotByBattleCharData then fills or empties each
 * slot from the codes stored in the BattleCharData. Icon clicks come back through OnSelectTrigger,
 * which forwards the index to the card window according to the viewer type stored by
 * SetViewerType.
 */
using UnityEngine;

public class CharAbilltySlotInfo : MonoBehaviour {

	public GameObject		_objectCharCardWindow;
	public GameObject 		_objectRuneButton;

	public Transform[] 	_iconParent;

	public GameObject[]	_objectEmptySlot;
	public GameObject[]	_objectSlotName;
	public GameObject[]	_objectMainGradeIcon;
	public GameObject[]	_objectSubGradeIconSlot1;
	public GameObject[]	_objectSubGradeIconSlot2;

	private GameObject[] _slotIcon = new GameObject[2];

	private BattleCharData	_charBattleData;
	private int				_charViewerType;

	void Awake()
	{
		// _iconParent needs at least two entries; each icon starts hidden until its slot is
		// filled.
		for(int i=0; i<2; ++i)
		{
			_slotIcon[i] = Instantiate(Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_slotIcon[i].transform.parent			= _iconParent[i];
			_slotIcon[i].transform.localPosition	= Vector3.zero;
			_slotIcon[i].transform.localScale		= new Vector3(0.8f, 0.8f, 1.0f);
			_slotIcon[i].SendMessage("SetEventTrigger", this.gameObject);
			_slotIcon[i].SendMessage("SetUniqueIndex", (uint)(i+1));

			_slotIcon[i].SetActive(false);
			
		}
	}



	void SetViewerType(int _type)
	{
		_charViewerType					= _type;
	}

	
	void SetSlotByBattleCharData(BattleCharData _charData)
	{
		_charBattleData					= _charData;
		
		EquipmentBasic	equipmentBasic	= null;

		// A code of 0 marks an empty slot. A nonzero code with no matching equipment leaves that
		// slot's display as it was.
		if(_charBattleData.GetSlot1() == 0)
		{
			SetEmptySlot(0);
		}
		else
		{
			equipmentBasic			= EquipmentInfoData.GetEquipmentByCode(_charBattleData.GetSlot1());

			if(equipmentBasic != null)
			{
				SetSlot(0, equipmentBasic, _charBattleData.GetChar()._type);
			}
		}
		
		if(_charBattleData.GetSlot2() == 0)
		{
			SetEmptySlot(1);
		}
		else
		{
			equipmentBasic			= EquipmentInfoData.GetEquipmentByCode(_charBattleData.GetSlot2());

			if(equipmentBasic != null)
			{
				SetSlot(1, equipmentBasic, _charBattleData.GetChar()._type);
			}
		}

		if(_charViewerType == 3)
		{
			_objectRuneButton.SetActive(true);
		}
		else
		{
			_objectRuneButton.SetActive(false);
		}
	}

	/// <summary>
	/// Slot 0 uses the first sub-grade icon list, and any other index uses the second.
	/// </summary>
	GameObject[] GetRanOptionList(int _array)
	{
		if(_array == 0)
		{
			return _objectSubGradeIconSlot1;
		}
		else
		{
			return _objectSubGradeIconSlot2;
		}
	}
	
	void SetEmptySlot(int _array)
	{
		_slotIcon[_array].SetActive(false);
		_objectSlotName[_array].SetActive(false);
		_objectEmptySlot[_array].SetActive(true);
		_objectMainGradeIcon[_array].SetActive(false);
		
		GameObject[] objectList = GetRanOptionList(_array);
		
		for(int i=0, iEnd=objectList.Length; i<iEnd; ++i)
		{
			objectList[i].SetActive(false);
		}
	}

	void SetSlot(int _array, EquipmentBasic _basic, int _charType)
	{
		_objectEmptySlot[_array].SetActive(false);
		
		_slotIcon[_array].SetActive(true);
		_slotIcon[_array].SendMessage("SetEquipmentBasic", _basic);
		_slotIcon[_array].SendMessage("SetEquipmentGrade");
		
		_objectSlotName[_array].SetActive(true);
		_objectSlotName[_array].SendMessage("SetText", _basic._mainBasic._name);
		
		_objectMainGradeIcon[_array].SetActive(true);
		_objectMainGradeIcon[_array].SendMessage("SetIconGrade", _basic._mainBasic._basicGrade);
		
		GameObject[] objectList = GetRanOptionList(_array);
		
		// Each sub-grade icon receives its position in the list as its random option index,
		// together with the same equipment.
		for(int i=0, iEnd=objectList.Length; i<iEnd; ++i)
		{
			objectList[i].SetActive(true);
			objectList[i].SendMessage("SetRandomOptionIndex", i);
			objectList[i].SendMessage("SetEquipmentBasic", _basic);
		}
	}
	
	void OnSelectTrigger(uint _uindex)
	{
		switch((CharViewerType)_charViewerType)
		{
		case CharViewerType.CVT_INVEN_SELECT:
			// The index is 1 or 2, as tagged in Awake, and is passed on as an int.
			_objectCharCardWindow.SendMessage("OnSlotClick", (int)_uindex);
		break;
		case CharViewerType.CVT_OTHER_PLAYER_CHAR:
		case CharViewerType.CVT_JUST_DISPLAY_CHAR:
			_objectCharCardWindow.SendMessage("OnDisplaySlotClick", (int)_uindex);
		break;
		// Normal and new viewers ignore slot clicks.
		case CharViewerType.CVT_NORMAL:
		break;
		case CharViewerType.CVT_NEW:
		break;
		}
	}
	
	void SelectSlotEffect(int _slotIndex)
	{
		// Flashing is requested only for a visible icon, so selecting an empty slot gives no
		// effect.
		if(_slotIcon[_slotIndex].activeSelf)
		{
			_slotIcon[_slotIndex].SendMessage("ShowFlashing");
		}
	}
}
