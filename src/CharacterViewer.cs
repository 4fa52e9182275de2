/*
 * Displays a character card. It builds BattleCharData from an inventory entry, a CharBasic or
 * supplied data, passes it to _objectView, and tints the window-line sprites by grow type. For
 * views other than the inventory info view, a coroutine checks the inventory entry's state every
 * half second and reloads the card when that state changes. Slot taps arrive through
 * OnSelectTrigger and open either a full item viewer (inventory info mode) or a tooltip. The
 * viewer type should be set first, because the data setters can switch it to a battle display
 * mode.
 */
using UnityEngine;
using System.Collections;

public class CharacterViewer : MonoBehaviour 
{
	public UIPanel				_panel;
	public GameObject			_objectView;
	public UISprite[]			_spriteWindowLine;

	public string				_window_line_silver;
	public string				_window_line_gold;
	public string				_window_line_violet;

	/// <summary>
	/// This is the state captured when the entry was loaded, and ProcessState compares against it.
	/// </summary>
	private byte				_charInvenState;
	private CharInvenBasic		_charInvenBasic;

	private BattleCharData 		_charData;
	private int					_charViewerType;

	void OnDestroy()
	{
		StopAllCoroutines();
	}
	void OnEnable()
	{
		// Any polling left from before is stopped, and the panel depth is recomputed against the
		// current parent.
		StopAllCoroutines();
		
		SetPanelDepth();
	}
	void OnDisable()
	{
		// With the entry cleared, a later ProcessState run has nothing to reload.
		_charInvenBasic = null;

		StopAllCoroutines();
	}

	void SetViewerType(int _type)
	{
		_charViewerType = _type;
	}
	/// <summary>
	/// The loop waits 0.5 s, then exits if the entry is gone or its state differs from the
	/// snapshot. Reloading by index restarts this coroutine, so polling continues for as long as
	/// the entry exists.
	/// </summary>
	IEnumerator ProcessState()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);

			if (_charInvenBasic == null)
			{
				break;
			}

			if (_charInvenState != _charInvenBasic.GetState())
			{
				break;
			}
		}

		if (_charInvenBasic != null)
		{
			SetInvenIndex(_charInvenBasic.GetIndex());
		}
	}
	void SetInvenIndex(uint _index)
	{
		// The entry is fetched again by index so the card reflects the current inventory contents.
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);

		if (_charInvenBasic == null)
		{
			GameUtil.Log("CharacterViewer - SetInvenIndex = null");
		}
		else
		{
			SetBattleCharData( new BattleCharData(GameUtil.ConvertSimpleByCharInven(_charInvenBasic, (int)E_SIDE.MY_SIDE) ) );

			if (_charViewerType != (int)CharViewerType.CVT_INVEN_INFO)
			{
				// The first check happens only after a 0.5 s wait, so the snapshot taken on the
				// next line is in place before any comparison.
				StartCoroutine("ProcessState");
				
				_charInvenState = _charInvenBasic.GetState();
			}
		}
	}
	void SetOtherCharBasic(CharBasic _basic)
	{
		if (_basic == null)
		{
			GameUtil.Log("CharacterViewer - SetCharBasic = null");
		}
		else
		{
			BattleCharData _data = new BattleCharData ( GameUtil.ConvertSimpleByCharCode( _basic._code, (int)E_SIDE.MY_SIDE, 0 ) );

			SetBattleCharData(_data);
		}
	}
	void SetBattleCharData(BattleCharData _battleCharData)
	{
		_charData = _battleCharData;

		CharBasic _charBasic = _battleCharData.GetChar();

		_objectView.SetActive(true);
		// The view receives this GameObject as its event trigger before it gets the character
		// data.
		_objectView.SendMessage("SetEventTrigger", gameObject);

		_objectView.SendMessage("SetBattleCharData", _charData);

		int _i = 0;

		// Every sprite gets the same line: violet for awaken complete, gold for grow complete or
		// grow available, and silver for anything else.
		for (_i = 0; _i < _spriteWindowLine.Length; _i++)
		{
			if (_charBasic._growType == (int)GrowType.GT_AWAKEN_COMPLETE)
			{
				_spriteWindowLine[_i].spriteName = _window_line_violet;
			}
			else if( _charBasic._growType == (int)GrowType.GT_GROW_COMPLETE || _charBasic._growType == (int)GrowType.GT_GROW_AVAILABLE )
			{
				_spriteWindowLine[_i].spriteName = _window_line_gold;
			}
			else
			{
				_spriteWindowLine[_i].spriteName = _window_line_silver;
			}
		}
			
		// After data is loaded, the modal inventory info mode becomes the modal battle display
		// mode.
		if (_charViewerType == (int)CharViewerType.CVT_MODAL_INVEN_INFO)
		{
			_charViewerType = (int)CharViewerType.CVT_MODAL_BATTLE_DISPLAY;
		}
	}
	void SetWorldBossBattleCharData(BattleCharData _battleCharData)
	{
		_charData = _battleCharData;

		_objectView.SetActive(true);
		_objectView.SendMessage("SetWorldBossBattleCharData", _charData);

		int _i = 0;
		// World boss data always gets silver lines and battle display mode, and no event trigger
		// is sent to the view.
		int _j = _spriteWindowLine.Length;
		
		for (_i = 0; _i < _j; _i++)
		{
			_spriteWindowLine[_i].spriteName = _window_line_silver;
		}
		
		_charViewerType = (int)CharViewerType.CVT_MODAL_BATTLE_DISPLAY;
	}
	void SetPanelDepth()
	{
		// The panel sits two above the parent panel's depth; for example, parent depth 10 gives
		// 12.
		int _appendDepth = 2;
		int _parentPanelDepth = GameUtil.GetParentUIPanelDepth( transform );

		_panel.depth = _parentPanelDepth + _appendDepth;
	}
	void SetEffectTransform(GameObject _objectEff)
	{
		// Reparenting puts the effect under this panel's transform.
		_objectEff.transform.parent = _panel.transform;
	}
	void OnSelectTrigger(uint _index)
	{
		// An index that matches no case leaves _code at 0, so nothing is opened.
		int _tableType = 0;
		int _code = 0;
		int _charSlot = 0;
	
		switch ((CharDisplayEventTriggerIndex)_index)
		{
		case CharDisplayEventTriggerIndex.CDETI_SLOT1:
			{
				_code = _charData.GetSlot1();
				_charSlot = (int)CharSlotIndex.CSI_SLOT1;
				_tableType = (int)TableType.TABLE_EQUIPMENT;
			}
			break;
		case CharDisplayEventTriggerIndex.CDETI_SLOT2:
			{
				_code = _charData.GetSlot2();
				_charSlot = (int)CharSlotIndex.CSI_SLOT2;
				_tableType = (int)TableType.TABLE_EQUIPMENT;
			}
			break;
			
		case CharDisplayEventTriggerIndex.CDETI_SOULITEM1:
			{
				SoulItemExtendsData _soulItemExtendsData = _charData.GetSoulItem1();
				_code = _soulItemExtendsData.GetFullCode();
				_charSlot = (int)CharSlotIndex.CSI_SLOT1;
				_tableType = (int)TableType.TABLE_SOULITEM;
			}
			break;
		case CharDisplayEventTriggerIndex.CDETI_SOULITEM2:
			{
				SoulItemExtendsData _soulItemExtendsData = _charData.GetSoulItem2();
				_code = _soulItemExtendsData.GetFullCode();
				_charSlot = (int)CharSlotIndex.CSI_SLOT2;
				_tableType = (int)TableType.TABLE_SOULITEM;
			}
			break;
		case CharDisplayEventTriggerIndex.CDETI_SOULITEM3:
			{
				SoulItemExtendsData _soulItemExtendsData = _charData.GetSoulItem3();
				_code = _soulItemExtendsData.GetFullCode();
				_charSlot = (int)CharSlotIndex.CSI_SLOT3;
				_tableType = (int)TableType.TABLE_SOULITEM;
			}
			break;
		}

		// A code of 0 means the slot is empty.
		if (_code != 0)
		{
			if (_tableType == (int)TableType.TABLE_SOULITEM) 
			{ 
				// 소울 아이템
				if (_charViewerType == (int)CharViewerType.CVT_INVEN_INFO) 
				{ 
					// In inventory info mode, the soul item must be found in use by this
					// character's inventory index; if it is missing, nothing opens.
					SoulItemInvenBasic _soulItemInvenBasic = SoulItemInvenManager.GetSoulItemInvenByUseing(_charData.GetBattleInvenIndex(), _code);
				
					if (_soulItemInvenBasic == null) { return; }

					if (FindObjectManager.instance != null)
					{
						FindObjectManager.instance.SetViewer( new ViewerCardInfo(_tableType, _code, _charSlot, _charData.GetBattleInvenIndex(), _soulItemInvenBasic.GetIndex(), _charData, null, "OnCompleteClose", false, 0) );
					}
				}
				else 
				{ 
					// Other modes build a tooltip straight from the code, and only when both the
					// item data and the character exist.
					SoulItemExtendsData _soulItemExtendsData = new SoulItemExtendsData(_code);
				
					if (_soulItemExtendsData.GetBasic() != null)
					{
						if (_charData.GetChar() != null)
						{
							if (FindObjectManager.instance)
							{
								FindObjectManager.instance.SetSoulItemTooltip(_soulItemExtendsData);
							}
						}
					}
				}
			}
			else if (_tableType == (int)TableType.TABLE_EQUIPMENT) 
			{ 
				// 장비
				if (_charViewerType == (int)CharViewerType.CVT_INVEN_INFO) 
				{ 
					EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_code);
				
					if (_equipmentBasic == null) { return; }
				
					if (FindObjectManager.instance != null)
					{
						// Equipment passes 0 where the soul item viewer passes the soul item's
						// inventory index.
						FindObjectManager.instance.SetViewer( new ViewerCardInfo(_tableType, _code, _charSlot, _charData.GetBattleInvenIndex(), 0, _charData, null, "OnCompleteClose", false, 0) );
					}
				}
				else 
				{ 
					// 배틀 디스플레이
					EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_code);
				
					if (_equipmentBasic != null)
					{
						if (_charData.GetChar() != null)
						{
							if (FindObjectManager.instance)
							{
								// The tooltip takes the equipment together with the character's
								// type.
								FindObjectManager.instance.SetEquipTooltip( new EquipmentTooltipData(_equipmentBasic, _charData.GetChar()._type) );
							}
						}
					}
				}
			}
		}
	}
}
