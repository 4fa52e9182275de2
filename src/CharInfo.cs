/*
 * XML-backed records for characters: base stats and codes, visual design assets, growth costs and
 * level-up rows. CharBasic resolves its design and its combination status through CharInfoData and
 * CharCombinationData on first use, and caches them in non-serialized fields. The list
 * Initialization methods must run after deserialization. CharGrowthBasicList builds each growth
 * row's resource list, and CharBasicList fills localized names, help text and the growth link
 * found by growth index. Design getters treat the string "none" as unset and fall back to the
 * non-R asset.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public struct ElementStruct
{
	public int _type;

	public int _code;

	public int _count;

	public ElementStruct(int _type, int _code, int _count)
	{
		this._type = _type;
		this._code = _code;
		this._count = _count;
	}
}
[Serializable]
public class ElementParent
{
	public ElementType _elementType;
}
[Serializable]
public class CharBasic : ElementParent
{
	public int _code;

	public int _number;

	public int _type;

	public int _slot;

	public int _star;

	public int _cost;

	public int _growType;

	public int _growIndex;

	public byte _maxEvolution;

	public int _nextCharCode;

	public int _designCode;

	public int _groupCode;

	public int _friendCharEnable;

	[NonSerialized]
	public string _name;

	[NonSerialized]
	public string _fullName;

	public int _nameCode;

	public int _fullNameCode;

	public float _damageValue;

	public float _supportValue;

	public float _health;

	public float _dodgeRate;

	public float _criticalRate;

	public float _criticalEffectRate;

	public float _damageReduce;

	public float _battleValue;

	public int _skill;

	public int _helpCode;

	[NonSerialized]
	public string _help;

	public string _acquireSound = "none";

	public string _acquireAnim = "charscout_Anim";

	/// <summary>
	/// Set once the combination lookup has run, so a result of 0 is cached too and is not looked up
	/// again.
	/// </summary>
	[NonSerialized]
	private bool _checkCharCombinationXML;

	[NonSerialized]
	private uint _charCombinationBasicIndex;

	[NonSerialized]
	private CharDesignBasic _charDesignBasic;

	[NonSerialized]
	public CharGrowthBasic _growthInfo;

	/// <summary>
	/// Fetched by _designCode on first access and cached; a null result is fetched again on the
	/// next access.
	/// </summary>
	public CharDesignBasic Design
	{
		get
		{
			if (_charDesignBasic == null)
			{
				_charDesignBasic = CharInfoData.GetCharDesignBasic(_designCode);
			}
			return _charDesignBasic;
		}
	}

	public CharBasic()
	{
		_elementType = ElementType.ET_CHAR;
	}

	public bool IsCombinationChar()
	{
		if (!_checkCharCombinationXML)
		{
			_checkCharCombinationXML = true;
			_charCombinationBasicIndex = CharCombinationData.GetCombinationCodeByCharCode(_code);
		}
		if (_charCombinationBasicIndex > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A costume whose design code is neither 0 nor this character's own is looked up on every
	/// call, without caching. In every other case the cached Design is returned.
	/// </summary>
	public CharDesignBasic GetCharDesignBasic(int _costumeCode = 0)
	{
		int charDesignCodeByCostumeCode = CostumeData.GetCharDesignCodeByCostumeCode(_costumeCode);
		if (charDesignCodeByCostumeCode != 0)
		{
			if (charDesignCodeByCostumeCode != _designCode)
			{
				return CharInfoData.GetCharDesignBasic(charDesignCodeByCostumeCode);
			}
			return this.Design;
		}
		return this.Design;
	}

	/// <summary>
	/// Codes of 8000 and up are returned unchanged. Lower codes drop their last digit by integer
	/// division, so 1234 gives 123 while 8012 stays 8012.
	/// </summary>
	public int GetUniqueCode()
	{
		if (_code >= 8000)
		{
			return _code;
		}
		return _code / 10;
	}

	/// <summary>
	/// Skill codes run on from _skill, so a base of 5000 at level 3 gives 5003.
	/// </summary>
	public int GetSkillCode(int _skillLevel)
	{
		return _skill + _skillLevel;
	}

	/// <summary>
	/// Needs a nonzero _nextCharCode and one of four grow types. Unlike IsEvolutionStuffPossible,
	/// GT_AWAKEN is excluded here.
	/// </summary>
	public bool IsEvolutionPossible()
	{
		if (_nextCharCode == 0)
		{
			return false;
		}
		GrowType growType = (GrowType)_growType;
		if (growType == GrowType.GT_LEVELUP || growType == GrowType.GT_EVOLUTION || growType == GrowType.GT_AWAKEN_COMPLETE || growType == GrowType.GT_EVOLUTION_STUFF)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ignores _nextCharCode and also accepts GT_AWAKEN.
	/// </summary>
	public bool IsEvolutionStuffPossible()
	{
		GrowType growType = (GrowType)_growType;
		if (growType == GrowType.GT_LEVELUP || growType == GrowType.GT_EVOLUTION || growType == GrowType.GT_AWAKEN || growType == GrowType.GT_AWAKEN_COMPLETE || growType == GrowType.GT_EVOLUTION_STUFF)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Falls back to _nameCode when no full name code is set; CharBasicList.Initialization relies
	/// on this to fill _fullName.
	/// </summary>
	public int GetFullNameCode()
	{
		if (_fullNameCode != 0)
		{
			return _fullNameCode;
		}
		return _nameCode;
	}
}
[Serializable]
public class CharBasicList
{
	[XmlElement(Type = typeof(CharBasic))]
	public List<CharBasic> _itemList;

	/// <summary>
	/// Fills the non-serialized text and growth fields of every character. A missing growth row is
	/// only logged, which leaves _growthInfo null for that character.
	/// </summary>
	public void Initialization()
	{
		for (int i = 0; i < _itemList.Count; i++)
		{
			_itemList[i]._name = SkillInfoData.GetLocalText(_itemList[i]._nameCode);
			_itemList[i]._fullName = SkillInfoData.GetLocalText(_itemList[i].GetFullNameCode());
			_itemList[i]._help = SkillInfoData.GetLocalText(_itemList[i]._helpCode);
			_itemList[i]._growthInfo = CharInfoData.GetCharGrowthBasicByIndex(_itemList[i]._growIndex);
			if (_itemList[i]._growthInfo == null)
			{
				GameUtil.Log("CharBasicList::Initialization Growth null : " + _itemList[i]._code + " - " + _itemList[i]._growIndex);
			}
		}
	}
}
[Serializable]
public class CharDesignBasic
{
	public int _designCode;

	public float _dodgeEffectColorSec;

	public float _dodgeEffectColorInSec;

	public float _dodgeEffectColorOutSec;

	public int _npcNameCode;

	[NonSerialized]
	public string _npcName = string.Empty;

	public int _npcHelpTextCode;

	[NonSerialized]
	public string _npcHelpText = string.Empty;

	public float _shadowScale = 1f;

	public string _idleBone = "none";

	public string _idleBoneR = "none";

	public string _idleBoneAnimIdle = "none";

	public string _idleBoneAnimIdleR = "none";

	public string _idleBoneAnimCast = "none";

	public string _idleBoneAnimCastR = "none";

	public int _idleBoneMoveHide = 1;

	public int _idleBoneActionHide = 1;

	public string _idleEffect = "none";

	public string _idleEffectR = "none";

	public string _dodgeEffectColor = "0*0*0*0";

	public string _dodgeAnim = "none";

	public string _dodgeEffect = "none";

	public string _dodgeSound = "none";

	public string _escapeAnim = "none";

	public string _escapeEffect = "none";

	public string _escapeSound = "none";

	public string _dieAnim = "none";

	public string _dieEffect = "none";

	public string _dieSound = "none";

	public string _imageAdditiveName = string.Empty;

	public string _imageAdditiveNameR = string.Empty;

	public string _uiCardImageName = string.Empty;

	public string _uiIconImageName = string.Empty;

	public string _uiIconImageNameR = string.Empty;

	public string _npcPrefeb = "none";

	public string _npcPrefebR = "none";

	public string _illustItemIcon = "none";

	public int _isTargetAction = 1;

	/// <summary>
	/// True when either the normal or the R prefab name differs from "none".
	/// </summary>
	public bool IsIllustrationPrefab => _npcPrefeb.CompareTo("none") != 0 || _npcPrefebR.CompareTo("none") != 0;

	public string GetNpcName()
	{
		if (string.IsNullOrEmpty(_npcName))
		{
			_npcName = StoryData.GetStroyTalkDataListText(_npcNameCode);
		}
		return _npcName;
	}

	public string GetNpcHelpText()
	{
		if (string.IsNullOrEmpty(_npcHelpText))
		{
			_npcHelpText = StoryData.GetStroyDataListText(_npcHelpTextCode);
		}
		return _npcHelpText;
	}

	/// <summary>
	/// The R prefab is used only when rotation is requested and it is neither empty nor "none";
	/// otherwise the normal prefab is returned.
	/// </summary>
	public string GetNpcPrefebCheckRot(bool _isRot)
	{
		if (_isRot && (!string.IsNullOrEmpty(_npcPrefebR) && _npcPrefebR != "none"))
		{
			return _npcPrefebR;
		}
		return _npcPrefeb;
	}

	/// <summary>
	/// TEAM_RED gets the R variant unless it equals "none", and every other team gets the base
	/// name. The four getters below follow the same rule.
	/// </summary>
	public string GetImageAdditiveNameByTeam(TeamType _teamType)
	{
		if (_teamType == TeamType.TEAM_RED && _imageAdditiveNameR != "none")
		{
			return _imageAdditiveNameR;
		}
		return _imageAdditiveName;
	}

	public string GetIdleBoneByTeam(TeamType _teamType)
	{
		if (_teamType == TeamType.TEAM_RED && _idleBoneR != "none")
		{
			return _idleBoneR;
		}
		return _idleBone;
	}

	public string GetIdleEffectByTeam(TeamType _teamType)
	{
		if (_teamType == TeamType.TEAM_RED && _idleEffectR != "none")
		{
			return _idleEffectR;
		}
		return _idleEffect;
	}

	public string GetIdleBoneAnimIdleByTeam(TeamType _teamType)
	{
		if (_teamType == TeamType.TEAM_RED && _idleBoneAnimIdleR != "none")
		{
			return _idleBoneAnimIdleR;
		}
		return _idleBoneAnimIdle;
	}

	public string GetIdleBoneAnimCastByTeam(TeamType _teamType)
	{
		if (_teamType == TeamType.TEAM_RED && _idleBoneAnimCastR != "none")
		{
			return _idleBoneAnimCastR;
		}
		return _idleBoneAnimCast;
	}
}
[Serializable]
public class CharDesignBasicList
{
	[XmlElement(Type = typeof(CharDesignBasic))]
	public List<CharDesignBasic> _itemList;
}
public struct CharGrowthResource
{
	public int _code;

	public int _count;

	public CharGrowthResource(int _code, int _count)
	{
		this._code = _code;
		this._count = _count;
	}
}
[Serializable]
public class CharGrowthBasic
{
	public int _index;

	public int _maxLevel;

	public int _charLevelupXmlIndex;

	public int _stuffExpValue;

	public int _stuffGoldValue;

	public int _saleGoldValue;

	public int _skillGrowGoldValue;

	public int _growResourceCharCount;

	public int _growResourceCharLevel;

	public int _growResourceCode1;

	public int _growResourceValue1;

	public int _growResourceCode2;

	public int _growResourceValue2;

	public int _growResourceCode3;

	public int _growResourceValue3;

	public int _growResourceCode4;

	public int _growResourceValue4;

	public int _growGoldValue;

	public int _skillGrowMaxLevel;

	public float _compensationRate;

	/// <summary>
	/// Null until Initialization runs, so GetGrowthResourceList and IsResourceByChar depend on it
	/// having been called.
	/// </summary>
	[NonSerialized]
	private List<CharGrowthResource> _growthResourceList;

	/// <summary>
	/// Rebuilds the list from the four code/value slots in order, keeping a slot only when both
	/// numbers are positive. For example, slot 1 of (100, 5) and slot 2 of (0, 3) give a one-entry
	/// list.
	/// </summary>
	public void Initialization()
	{
		_growthResourceList = new List<CharGrowthResource>();
		if (_growResourceCode1 > 0 && _growResourceValue1 > 0)
		{
			_growthResourceList.Add(new CharGrowthResource(_growResourceCode1, _growResourceValue1));
		}
		if (_growResourceCode2 > 0 && _growResourceValue2 > 0)
		{
			_growthResourceList.Add(new CharGrowthResource(_growResourceCode2, _growResourceValue2));
		}
		if (_growResourceCode3 > 0 && _growResourceValue3 > 0)
		{
			_growthResourceList.Add(new CharGrowthResource(_growResourceCode3, _growResourceValue3));
		}
		if (_growResourceCode4 > 0 && _growResourceValue4 > 0)
		{
			_growthResourceList.Add(new CharGrowthResource(_growResourceCode4, _growResourceValue4));
		}
	}

	public List<CharGrowthResource> GetGrowthResourceList()
	{
		return _growthResourceList;
	}

	/// <summary>
	/// Delegates to CharInfoData with this row's level-up table index and the current level.
	/// </summary>
	public int GetNextMaxExperience(int _curLevel)
	{
		return CharInfoData.GetCharLevelupNextExpert(_charLevelupXmlIndex, _curLevel);
	}

	/// <summary>
	/// True when Initialization kept no resource slot.
	/// </summary>
	public bool IsResourceByChar()
	{
		if (_growthResourceList.Count == 0)
		{
			return true;
		}
		return false;
	}
}
[Serializable]
public class CharGrowthBasicList
{
	[XmlElement(Type = typeof(CharGrowthBasic))]
	public List<CharGrowthBasic> _itemList;

	/// <summary>
	/// Builds the resource list of every growth row. Resource queries on a row do not work until
	/// this has run.
	/// </summary>
	public void Initialization()
	{
		for (int i = 0; i < _itemList.Count; i++)
		{
			_itemList[i].Initialization();
		}
	}
}
public class CharLevelupBasic
{
	public int _level;

	public int _nextLevelExp;
}
public class CharLevelupBasicList
{
	[XmlElement(Type = typeof(CharLevelupBasic))]
	public List<CharLevelupBasic> _itemList;
}
