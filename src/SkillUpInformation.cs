/*
 * Shows a character's skill and its buff slots before and after a skill growth step. SetSkill
 * builds five icons once and fills them for the current total skill level. It then refills them
 * for the level the added material reaches, capped at the growth maximum, and marks upgraded or
 * new slots. The item index j of each level's list is used as the icon index. Buff icons report
 * their buff code to OnSelectTrigger, which shows a tooltip.
 */
using UnityEngine;

public class SkillUpInformation : MonoBehaviour
{
	public GameObject _objectSort;
	
	public Vector3 _iconScale = new Vector3(0.8f, 0.8f, 1.0f);
	/// <summary>
	/// One position per icon: index 0 is the skill range icon and indices 1 to 4 are buff icons.
	/// </summary>
	public Vector3[] _iconPos = new Vector3[5];
	
	public GameObject _objectAfter;
	public GameObject _objectArrow;
	
	public UILabel _labelName;
	public UILabel _labelBeforeInfoLevel;
	public UILabel _labelAfterInfoLevel;
	
	
    CharSkillBuffInfoBasic _infoBasic;
	CharBasic _charBasic;
	
	GameObject[] _objectSkillBuffIcon = new GameObject[5];
	
	void CreateIcon()
	{
        // Icons are created only on the first call, and later calls reuse them.
        if (_objectSkillBuffIcon[0] == null)
        {
			Transform _this = null;
			
            _objectSkillBuffIcon[0] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			_this = _objectSkillBuffIcon[0].transform;
			_this.parent = this.transform;
			_this.localScale = _iconScale;
			_this.localPosition = _iconPos[0];
			_objectSkillBuffIcon[0].SetActive(false);
			
            for (int i = 1; i < 5; i++)
            {
                _objectSkillBuffIcon[i] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
				_objectSkillBuffIcon[i].SendMessage("SetEventTrigger", this.gameObject);
				_this = _objectSkillBuffIcon[i].transform;
				_this.parent = this.transform;
				_this.localScale = _iconScale;
				_this.localPosition = _iconPos[i];
				_objectSkillBuffIcon[i].SetActive(false);
			}
        }
	}
	
	void SetSkill(CharGrowthUpRequestData _growthUpData)
	{
		_objectAfter.SetActive(false);
		_objectArrow.SetActive(false);
		CreateIcon();
		
		// Each null check returns early, which leaves the after-level parts hidden and skips the
		// final Sort.
		if(_growthUpData == null)
		{
			return;
		}
		
		if(_growthUpData.CharInfo == null)
		{
			return;
		}
		
		_charBasic = _growthUpData.CharInfo.GetCharBasic();
		
		if(_charBasic == null)
		{
			return;
		}
		
		string _lvString = string.Empty;
		
		int _charLevel = _growthUpData.CharInfo.GetTotalSkillLevel();
		int _charGrowthMaxLevel = _growthUpData.CharInfo.GetGrowthInfo()._skillGrowMaxLevel + _growthUpData.CharInfo.GetAddSoulItemSkillLevel();
		
		_infoBasic = SkillInfoData.GetCharSkillBuffInfoBasic(_charBasic);
		
		if(_infoBasic == null)
		{
			return;
		}
		
		CharSkillBuffExtendBasicList _skillInfo = _infoBasic.GetSkillLevelInfo(_charLevel);
		
		if(_skillInfo == null)
		{
			return;
		}
		
		// Skill level
		if(_skillInfo._skillBasic != null)
		{
			_lvString = string.Format("+{0}", _charLevel);
			
			_labelBeforeInfoLevel.text = _lvString;
			
            SetSkillBuffIcon(_objectSkillBuffIcon, _skillInfo, _skillInfo._skillBasic);
		}
		
		// Example: level 3 with 2 material levels and a cap of 4 gives 4; if the cap equals the
		// current level nothing changes and the after part stays hidden.
		int _charNextLevel = Mathf.Min( ( _charLevel + _growthUpData.StuffSkillLevel), _charGrowthMaxLevel);
		
		CharSkillBuffExtendBasicList _nextSkillInfo = _infoBasic.GetSkillLevelInfo(_charNextLevel);
		
		if(_nextSkillInfo == null)
		{
			return;
		}
		
		if(_nextSkillInfo._skillBasic == null)
		{
			GameUtil.Log("SkillUpInformation null Skill code : "+_charBasic.GetSkillCode(_charNextLevel));
			_labelName.text = "null Skill code : "+_charBasic.GetSkillCode(_charNextLevel);
		}
		else
		{
			_labelName.text = _nextSkillInfo._skillBasic._name;
			_labelAfterInfoLevel.text = string.Format("+{0}", _charNextLevel);
			
			// The next-level data overwrites the icons that were just set for the current level.
			SetSkillBuffIcon(_objectSkillBuffIcon, _nextSkillInfo, _nextSkillInfo._skillBasic);
		}
		
		if(_charLevel != _charNextLevel)
		{
			_objectAfter.SetActive(true);
			_objectArrow.SetActive(true);
			
			_growthUpData.ClearSkillResultType();
			
			// Every level from the one after the current level up to the next level is checked, so
			// a change at any step marks its slot; e.g. 3 to 5 checks levels 4 and 5.
			for(int i = (_charLevel + 1), size = (_charNextLevel + 1); i < size; i++)
			{
				CharSkillBuffExtendBasicList _levelInfo = _infoBasic.GetSkillLevelInfo(i);
				
				if(_levelInfo == null)
				{
					// A missing level ends the method here without clearing AddSkillStuff or
					// sorting.
					return;
				}
				
				for(int j = 0, _jsize = _levelInfo._itemList.Count; j < _jsize; j++)
				{
					// Only upgrade, extended upgrade and new entries are recorded; any other type
					// skips the slot.
					switch((CharSkillBuffUpgradeDataType)_levelInfo._itemList[j]._charSkillBuffUpgradeDataType)
					{
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
						case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
						break;
						default:
						continue;
					}
					
					_growthUpData.SetSkillUpResultType(j, (CharSkillBuffUpgradeDataType)_levelInfo._itemList[j]._charSkillBuffUpgradeDataType);
					
					// The flicker plays only for changes at the final level and only right after
					// material was added, since AddSkillStuff is cleared below.
					if(i == _charNextLevel && _growthUpData.AddSkillStuff && _objectSkillBuffIcon[j].activeInHierarchy)
					{
						_objectSkillBuffIcon[j].SendMessage("ShowFlicker");
					}
				}
			}
			
			_growthUpData.AddSkillStuff = false;
			
			for(int i = 0; i < 5; i++)
			{
				SetSkillUpResultType(i, _growthUpData.GetSkillUpResultType(i));
			}
		}
		_objectSort.SendMessage("Sort");
	}
	
	void SetSkillUpResultType(int _array, CharSkillBuffUpgradeDataType _type)
	{
		switch(_type)
		{
			// None and lock leave the slot as it is, while the other types show the icon with an
			// upgrade or new label.
			case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
			case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
			break;
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
				_objectSkillBuffIcon[_array].SetActive(true);
				_objectSkillBuffIcon[_array].SendMessage("SetUpgradeInfo", LocalTextData.GetLocalText(2229));
			break;
			case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
				_objectSkillBuffIcon[_array].SetActive(true);
				_objectSkillBuffIcon[_array].SendMessage("SetUpgradeInfo", LocalTextData.GetLocalText(2230));
			break;
		}
	}
	
	void SetSkillBuffIcon(GameObject[] _objectSkillBuffIcon, CharSkillBuffExtendBasicList _extendBasicList, SkillBasic _skillBasic)
	{
        for (int i = 0, size = _extendBasicList._itemList.Count; i < size; i++)
        {
            // Slot 0 shows the skill itself; each later slot shows the buff of the matching list
            // entry, with the buff code as its unique index.
            if (i == 0)
            {
                _objectSkillBuffIcon[i].SetActive(true);
                _objectSkillBuffIcon[i].SendMessage("SetSkillBasic", _skillBasic);
                _objectSkillBuffIcon[i].SendMessage("SetSkillPositionType", SkillTooltipShowPositionType.STSPT_CHAR_CARD_ABILLTY);
            }
            else
            {
                _objectSkillBuffIcon[i].SetActive(true);
				if(_extendBasicList._itemList[i]._buffBasic != null)
				{
					_objectSkillBuffIcon[i].SendMessage("SetBuffBasic", _extendBasicList._itemList[i]._buffBasic);
					_objectSkillBuffIcon[i].SendMessage("SetUniqueIndex", (uint)_extendBasicList._itemList[i]._buffBasic._code);
					_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", true);
					
					switch((CharSkillBuffUpgradeDataType)_extendBasicList._itemList[i]._charSkillBuffUpgradeDataType)
					{
						case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
							// Slot 4 without an upgrade type is labelled locked unless the grow
							// type is 3.
							if(i == 4 && _charBasic._growType != 3)
							{
								_objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
							}
						break;
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
						break;
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
						break;
						case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
						break;
						case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
							if(i == 4)
							{
								_objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
							}
							else
							{
								// Example: an unlock level of 5 gives "+5" followed by the local
								// text.
								_objectSkillBuffIcon[i].SendMessage("SetLockText", string.Format("+{0} {1}", _extendBasicList._itemList[i]._unLockLevel, LocalTextData.GetLocalText(1750)));
							}
						break;
					}
				}
				else
				{
					// Without a buff, slot 4 hides, while the other slots show an empty icon that
					// cannot be tapped.
					if(i == 4)
					{
						_objectSkillBuffIcon[i].SetActive(false);
					}
					else
					{
						_objectSkillBuffIcon[i].SendMessage("SetEmptySkillBuffIcon");
						_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", false);
					}
				}
            }
        }
	}
	
    void OnSelectTrigger(uint _code)
    {
        // Code 0 is ignored; otherwise the buff is looked up and shown as a tooltip.
        if (_code == 0)
        {
            return;
        }
        BuffBasic _bufbasic = BuffInfoData.GetBuffBasicByCode((int)_code);

        if (_bufbasic == null)
        {
            return;
        }
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_bufbasic));
        }
    }
}
