/*
 * Shows a character's three soul item slots. Awake creates three icons tagged 1 to 3. Callers send
 * SetViewerType, optionally SetInvenBasic, then SetSoulItemByBattleCharData. That method first
 * checks whether the character has a soul item entry at index 0 and, if not, shows the none panel.
 * If it does, each slot is filled from the BattleCharData, the set label is coloured, and for
 * viewer type 3 the button and the issue markers are handled. Icon clicks return through
 * OnSelectTrigger to the card window.
 */
using UnityEngine;

public class CharAbilltySoulItemInfo : MonoBehaviour {

	public GameObject		_objectNoneSoulItemInfo;
	public GameObject		_objectSoulItemInfo;

	public GameObject		_objectCharCardWindow;
	public GameObject 		_objectSoulItemButton;
	public GameObject		_objectIssueIcon;
	public GameObject		_objectIssueIconTab;

	public Transform[] 	_iconParent;

	public UILabel[]		_labelUsingState;
	public UILabel[]		_labelSlotName;
	public GameObject[]	_objectSoulItemLevel;

	public UILabel			_labelSetInfo;
	
	public Color			_normalTop;
	public Color			_normalBot;
	public Color			_unEquipTop;
	public Color			_unEquipBot;

	public Color			_setActiveTop;
	public Color			_setActiveBot;
	public Color			_setDisableTop;
	public Color			_setDisableBot;

	public Color			_usingTop;
	public Color			_usingBot;
	public Color			_usingLine;
	public Color			_unUsingTop;
	public Color			_unUsingBot;
	public Color			_unUsingLine;

	private GameObject[] _slotIcon = new GameObject[3];

	private BattleCharData	_charBattleData;
	private int				_charViewerType;
	private CharInvenBasic	_charInvenBasic;

	void Awake()
	{
		for(int i=0; i<3; ++i)
		{
			_slotIcon[i] = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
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
		// Clearing this drops an inventory record from a previous character; SetInvenBasic must
		// come after this call to take effect.
		_charInvenBasic				= null;
		_charViewerType				= _type;
	}

	void SetInvenBasic(CharInvenBasic _invenBasic)
	{
		_charInvenBasic			= _invenBasic;
	}

	void SetSoulItemByBattleCharData(BattleCharData _charData)
	{
		_charBattleData					= _charData;

		// The markers are hidden up front, so they stay off in the none case and whenever the
		// inventory check below fails.
		_objectIssueIcon.SetActive(false);
		_objectIssueIconTab.SetActive(false);

		if(!CheckUseAbleSoulItem())
		{
			_objectNoneSoulItemInfo.SetActive(true);
			_objectSoulItemInfo.SetActive(false);
		}
		else
		{
			_objectNoneSoulItemInfo.SetActive(false);
			_objectSoulItemInfo.SetActive(true);

			SetSlot(0, _charBattleData.GetSoulItem1());
			SetSlot(1, _charBattleData.GetSoulItem2());
			SetSlot(2, _charBattleData.GetSoulItem3());

			SetInfoActive();
			
			// The markers need viewer type 3, an inventory record and IsAbleSoulItem; the button
			// needs only viewer type 3.
			if(_charViewerType == 3)
			{
				if(_charInvenBasic != null)
				{
					if(_charInvenBasic.IsAbleSoulItem())
					{
						_objectIssueIcon.SetActive(true);
						
						_objectIssueIconTab.SetActive(true);
						
					}
				}

				_objectSoulItemButton.SetActive(true);
			}
			else
			{
				_objectSoulItemButton.SetActive(false);
			}
			
		}
	}

	void SetSlot(int _array, SoulItemExtendsData _data)
	{
		// With no basic, the icon shows as empty for slot number _array+1, the level label hides,
		// and the state labels take the unequipped colours.
		if(_data.GetBasic() == null)
		{
			_slotIcon[_array].SetActive(true);
			//해금되어 있음, null이면 비어있는 슬롯으로 세팅
			_slotIcon[_array].SendMessage("SetEmptyIcon", (_array + 1));
			_objectSoulItemLevel[_array].SetActive(false);

			SetSlotState(_array, false);
		}
		else
		{
			_slotIcon[_array].SetActive(true);
			_slotIcon[_array].SendMessage("SetSoulItemExtendsData", _data); 

			string		_string		= string.Empty;

			// The prefix depends on whether the level is the max: at level 10 the label reads text
			// 1410 then 10 when that is the max, and text 1121 then 10 otherwise.
			if(_data.GetBasic().IsMaxLevel(_data.GetLevel()))
			{
				//최대레벨이면 표시
				_string	= string.Format("{0}{1}", LocalTextData.GetLocalText(1410), _data.GetLevel());
			}
			else
			{
				//미터리얼용 레벨 표시
				_string	= string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _data.GetLevel());
			}

			_objectSoulItemLevel[_array].SetActive(true);
			_objectSoulItemLevel[_array].SendMessage("SetText", _string);

			//슬롯 이름 변경
			_labelSlotName[_array].text	= SoulItemInfoData.GetSoulItemTypeTextByType(_data.GetBasic()._slot);
			
			SetSlotState(_array, true);
		}
	}

	void OnSelectTrigger(uint _uindex)
	{
		// The index is 1 to 3, as tagged in Awake.
		switch((CharViewerType)_charViewerType)
		{
		case CharViewerType.CVT_INVEN_SELECT:
			
			_objectCharCardWindow.SendMessage("OnSoulItemClick", (int)_uindex);
			break;
		case CharViewerType.CVT_OTHER_PLAYER_CHAR:
		case CharViewerType.CVT_JUST_DISPLAY_CHAR:
			_objectCharCardWindow.SendMessage("OnDisplaySoulItemClick", (int)_uindex);
			break;
		case CharViewerType.CVT_NORMAL:
		break;
		case CharViewerType.CVT_NEW:
		break;
		}
	}
	
	void SelectSlotEffect(int _slotIndex)
	{
		// Flashing is requested only for a visible icon.
		if(_slotIcon[_slotIndex].activeSelf)
		{
			_slotIcon[_slotIndex].SendMessage("ShowFlashing");
		}
	}

	void SetSlotState(int _array, bool _isUse)
	{
		// The slot name is taken from the slot position (1 to 3) in both the used and unused
		// states.
		_labelSlotName[_array].text = SoulItemInfoData.GetSoulItemTypeTextByType(_array+1); 
		if(_isUse)
		{
			_labelSlotName[_array].gradientTop = _normalTop;
			_labelSlotName[_array].gradientBottom = _normalBot;
			
			_labelUsingState[_array].gradientTop = _usingTop;
			_labelUsingState[_array].gradientBottom = _usingBot;
			_labelUsingState[_array].effectColor = _usingLine;
			_labelUsingState[_array].text = LocalTextData.GetLocalText(6612);	//착용중
		}
		else
		{
			_labelSlotName[_array].gradientTop = _unEquipTop;
			_labelSlotName[_array].gradientBottom = _unEquipBot;
			
			_labelUsingState[_array].gradientTop = _unUsingTop;
			_labelUsingState[_array].gradientBottom = _unUsingBot;
			_labelUsingState[_array].effectColor = _unUsingLine;
			_labelUsingState[_array].text = LocalTextData.GetLocalText(6611);	//해금되지 않음
		}
	}

	void SetInfoActive()
	{
		// Without data the set label keeps its previous colours.
		if(_charBattleData == null)
		{
			return;
		}

		if(_charBattleData.IsMaxSoulItem() == true)
		{
			_labelSetInfo.gradientTop = _setActiveTop;
			_labelSetInfo.gradientBottom = _setActiveBot;
		}
		else
		{
			_labelSetInfo.gradientTop = _setDisableTop;
			_labelSetInfo.gradientBottom = _setDisableBot;
		}
	
	}

	bool CheckUseAbleSoulItem()
	{
		// A character with no basic data, or with no soul item entry at index 0 for its unique
		// code, counts as having none.
		if(_charBattleData.GetChar() == null)
			return false;

		SoulItemBasic	soulItemBasic	= SoulItemInfoData.GetSoulItemBasicByCharUnique(_charBattleData.GetChar().GetUniqueCode(), 0);

		if(soulItemBasic == null)
			return false;

		return true;
	}
}
