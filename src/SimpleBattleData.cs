/*
 * Holds one character slot of a battle deck as a value type: character code, levels, equipment
 * slots, soul items, position and order. The character's basic record is looked up from
 * CharInfoData on demand and cached in the struct. That record drives the character value, and the
 * three soul-item codes decide whether a skill-level bonus applies.
 */
using UnityEngine;

public struct SimpleBattleData
{
	private uint _invenIndex;

	public int _code;

	public short _level;

	public int _skillLevel;

	public int _slot1;

	public int _slot2;

	public int _position;

	public byte _sequence;

	public int _costumeCode;

	public int _charSoulItem1;

	public int _charSoulItem2;

	public int _charSoulItem3;

	public int _magicValue1;

	public bool _isNewBatch;

	/// <summary>
	/// Cached lookup for _code, filled by SetCharBasic. Because this is a struct, the cache lives
	/// only in the copy the call runs on.
	/// </summary>
	private CharBasic _charBasic;

	public SimpleBattleData(int _c, short _l, int _sl, int _s1, int _s2, int _p, byte _sq, int _cc, int _si1, int _si2, int _si3, bool _isNew, uint _index = 0u, int _mv = 0)
	{
		_invenIndex = _index;
		_code = _c;
		_level = _l;
		_skillLevel = _sl;
		_slot1 = _s1;
		_slot2 = _s2;
		_position = _p;
		_sequence = _sq;
		_charSoulItem1 = _si1;
		_charSoulItem2 = _si2;
		_charSoulItem3 = _si3;
		_isNewBatch = _isNew;
		_magicValue1 = _mv;
		_costumeCode = _cc;
		_charBasic = null;
	}

	public int Position
	{
		set
		{
			_position = value;
		}
	}

	public byte Sequence
	{
		set
		{
			_sequence = value;
		}
	}

	private void SetCharBasic()
	{
		// A zero code means no lookup is made, and any existing cache is left as it is.
		if (_code != 0)
		{
			// The record is fetched again only when nothing is cached or the cached record belongs
			// to a different code.
			if (_charBasic == null || _charBasic._code != _code)
			{
				_charBasic = CharInfoData.GetCharBasicByCode(_code);
			}
		}
	}

	public int GetSortPoint()
	{
		// Lower positions give higher points. For example, position 0 gives 1000000 and position 3
		// gives 999700, so sorting by this value in descending order orders slots by position.
		return 1000000 - _position * 100;
	}

	public int GetSimpleCharacterValue()
	{
		// Returns 0 when no basic record resolves for the code.
		SetCharBasic();
		if (_charBasic == null)
		{
			return 0;
		}
		int characterValue = CharValueData.GetCharacterValue(_charBasic, _level, _skillLevel);
		return characterValue;
	}

	public CharBasic GetCharBasic()
	{
		SetCharBasic();
		if (_charBasic == null)
		{
			return null;
		}
		return _charBasic;
	}

	public uint GetInvenIndex()
	{
		return _invenIndex;
	}

	public void SetPosition(int _pos)
	{
		_position = _pos;
	}

	public void SetSequence(byte _seq)
	{
		_sequence = _seq;
	}

	public void SetNewBatch(bool _is)
	{
		_isNewBatch = _is;
	}

	public void SetCharCode(int _c)
	{
		_code = _c;
	}

	public void SetMagicValue1(int _c)
	{
		_magicValue1 = _c;
	}

	public int GetTotalSkillLevel()
	{
		// The soul-item bonus is all-or-nothing and is added only when IsMaxSoulItem holds.
		return _skillLevel + GetAddSoulItemSkillLevel();
	}

	private int GetAddSoulItemSkillLevel()
	{
		if (IsMaxSoulItem())
		{
			return SoulItemInfoData.GetAllMaxAddSkillLevel();
		}
		return 0;
	}

	/// <summary>
	/// True only when all three soul items are nonzero and each one is at its maximum level. An
	/// empty slot or a non-maxed item makes the result false.
	/// </summary>
	public bool IsMaxSoulItem()
	{
		if (_charSoulItem1 == 0 || !CheckSoulItemMaxLevel(_charSoulItem1))
		{
			return false;
		}
		if (_charSoulItem2 == 0 || !CheckSoulItemMaxLevel(_charSoulItem2))
		{
			return false;
		}
		if (_charSoulItem3 == 0 || !CheckSoulItemMaxLevel(_charSoulItem3))
		{
			return false;
		}
		return true;
	}

	private bool CheckSoulItemMaxLevel(int _fullCode)
	{
		SoulItemExtendsData soulItemExtendsData = new SoulItemExtendsData(_fullCode);
		// A code that resolves to no basic record counts as not maxed.
		if (soulItemExtendsData.GetBasic() == null)
		{
			return false;
		}
		return soulItemExtendsData.GetBasic().IsMaxLevel(soulItemExtendsData.GetLevel());
	}
}
