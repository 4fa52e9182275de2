/*
 * Shows one row of a skill preview grid: a level label, a skill name, a range icon and up to four
 * buff icons. The owner sets the character and current level, then calls SetSkillLevel and
 * SetSkillBasicList by message. SetSkillBasicList creates the five icons on first use and fills
 * them from the row's item list by index: icon 0 for the skill, icons 1 to 4 for buffs. A slot
 * index passed to OnSelectTrigger opens a range tooltip for 0 and a buff tooltip otherwise.
 */
using UnityEngine;

public class SkillPreviewGridItem : MonoBehaviour {
	
	public UILabel    _labelSkillLevel;
	public UILabel    _labeSkillName;
	
	public GameObject _objectSelectLine;
	
	public Vector3 []   _iconPos     = new Vector3[5];
	public Vector3      _iconScale   = new Vector3(0.7f, 0.7f, 1.0f);
	
	int                 _currentLevel;
	CharBasic           _charBasic    = null;
	CharSkillBuffExtendBasicList _extendBasicList = null;
	/// <summary>
	/// Slot 0 holds the range icon and slots 1 to 4 hold buff icons; each takes its position from
	/// _iconPos at the same index.
	/// </summary>
	GameObject []       _objectSkillBuffIcon = new GameObject[5];
	
	void CreateIcon()
	{
		if (_objectSkillBuffIcon[0] == null)
		{
			Transform tempTransform = null;
		
			_objectSkillBuffIcon[0] = Instantiate(Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity)as GameObject;
			tempTransform = _objectSkillBuffIcon[0].transform;
			tempTransform.parent        = transform;
			tempTransform.localScale    = _iconScale;
			tempTransform.localPosition = _iconPos[0];
			_objectSkillBuffIcon[0].SetActive(false);
			
			for(int _index = 1; _index < 5; ++_index)
			{
				_objectSkillBuffIcon[_index] = Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity)as GameObject;
				// Each buff icon is given this row as trigger and its slot number 1 to 4, the same
				// numbering OnSelectTrigger uses to index _itemList.
				_objectSkillBuffIcon[_index].SendMessage("SetEventTrigger", gameObject);
				_objectSkillBuffIcon[_index].SendMessage("SetUniqueIndex", (uint)_index);
				
				tempTransform = _objectSkillBuffIcon[_index].transform;
				tempTransform.parent        = transform;
				tempTransform.localScale    = _iconScale;
				tempTransform.localPosition = _iconPos[_index];
				_objectSkillBuffIcon[_index].SetActive(false);
			}
		}
	}
	
	void SetCharBasic(CharBasic _basic)
	{
		_charBasic = _basic;
	}
	
	void SetCurrentLevel(int _level)
	{
		_currentLevel = _level;
	}
	
	void SetSkillLevel(int _level)
	{
		// Only the row whose level equals the value from SetCurrentLevel shows the select line.
		// Level 3 gives the label "+3".
		if (_currentLevel != _level)
		{
			_objectSelectLine.SetActive(false);
		}
		else
		{
			_objectSelectLine.SetActive(true);
		}
		
		_labelSkillLevel.text = string.Format("+{0}", _level);
	}
	
	void SetSkillBasicList(CharSkillBuffExtendBasicList _basicList)
	{
		// A null list or skill returns before any icon is hidden, leaving the previous contents
		// shown.
		CreateIcon();
		
		_extendBasicList = _basicList;
		
		if (_extendBasicList == null)
			return;
		
		if (_extendBasicList._skillBasic == null)
			return;
		
		_labeSkillName.text = _extendBasicList._skillBasic._name;
		
		// All icons are hidden first, so slots beyond the new item count stay hidden.
		for(int _icon = 0; _icon < _objectSkillBuffIcon.Length; ++_icon)
		{
			if (_objectSkillBuffIcon[_icon] == null)
				continue;
			
			_objectSkillBuffIcon[_icon].SetActive(false);
		}
		
		for(int _item = 0; _item < _extendBasicList._itemList.Count; ++_item)
		{
			// Item 0 fills the range icon with the row's skill rather than a buff.
			if (_item == 0)
			{
				_objectSkillBuffIcon[_item].SetActive(true);
				_objectSkillBuffIcon[_item].SendMessage("SetSkillBasic", _extendBasicList._skillBasic);
				_objectSkillBuffIcon[_item].SendMessage("SetSkillPositionType", SkillTooltipShowPositionType.STSPT_CHAR_CARD_ABILLTY);
			}
			else
			{
				_objectSkillBuffIcon[_item].SetActive(true);
				
				
				if (_extendBasicList._itemList[_item]._buffBasic != null)
				{	
					_objectSkillBuffIcon[_item].SendMessage("SetBuffBasic", _extendBasicList._itemList[_item]._buffBasic);
					_objectSkillBuffIcon[_item].SendMessage("OnColliderEnabled", true);
					
					CharSkillBuffUpgradeDataType _type = (CharSkillBuffUpgradeDataType)_extendBasicList._itemList[_item]._charSkillBuffUpgradeDataType;
							
					switch(_type)
					{
						case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
						{
							// Slot 4 with no upgrade shows lock text only when the character's
							// grow type is not CGT_STAT. This reads _charBasic, so SetCharBasic
							// must come first.
							if (_item == 4)
							{
								if (_charBasic._growType != (int)CharGrowType.CGT_STAT)
								{
									_objectSkillBuffIcon[_item].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
								}
							}
						}
						break;
						
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
						break;
						
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
						break;
						
						case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
						break;
						
						case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
						{
							if (_item == 4)
							{
								_objectSkillBuffIcon[_item].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
							}
							else
							{
								// Slots 1 to 3 show the unlock level before local text 1750; for
								// example, unlock level 5 gives "+5 " followed by that text.
								_objectSkillBuffIcon[_item].SendMessage("SetLockText", string.Format("+{0} {1}", _extendBasicList._itemList[_item]._unLockLevel, LocalTextData.GetLocalText(1750)));
							}
						}
						break;
					}
				}
				else
				{
					// A missing buff hides slot 4, but leaves slots 1 to 3 visible as empty icons
					// that cannot be tapped.
					if (_item == 4)
					{
						_objectSkillBuffIcon[_item].SetActive(false);
					}
					else
					{
						_objectSkillBuffIcon[_item].SendMessage("SetEmptySkillBuffIcon");
						_objectSkillBuffIcon[_item].SendMessage("OnColliderEnabled", false);
					}
				}
			}
			
			// Runs for every item, slot 0 included, after the first pass. NEW and UPGRADE types
			// reactivate the icon and add an info label, so a slot 4 hidden above reappears for
			// these types.
			switch((CharSkillBuffUpgradeDataType)_extendBasicList._itemList[_item]._charSkillBuffUpgradeDataType)
			{
			case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
			case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
				break;
				
			case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
				_objectSkillBuffIcon[_item].SetActive(true);
				_objectSkillBuffIcon[_item].SendMessage("SetUpgradeInfo", LocalTextData.GetLocalText(2230));
				break;
				
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
				_objectSkillBuffIcon[_item].SetActive(true);
				_objectSkillBuffIcon[_item].SendMessage("SetUpgradeInfo", LocalTextData.GetLocalText(2229));
				break;
			}
		}
	}
	
	void OnSelectTrigger(uint _index)
	{
		if (_extendBasicList == null)
			return;
	
		if (_extendBasicList._skillBasic == null)
			return;
	
		if (_index == 0)
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetRangeTooltip(new SkillRangeTooltipData(_extendBasicList._skillBasic, SkillTooltipShowPositionType.STSPT_CHAR_CARD_ABILLTY));
		}
		else
		{
			// Ignores taps on slots beyond the list: with 3 items, index 3 is ignored.
			if (_extendBasicList._itemList.Count > _index)
			{
				if (_extendBasicList._itemList[(int)_index]._buffBasic == null)
					return;
				
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_extendBasicList._itemList[(int)_index]._buffBasic));
			}
		}
	}
}
