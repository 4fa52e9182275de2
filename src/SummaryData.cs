/*
 * Holds one character's battle summary: a value that can be added to, plus team, wave, grid slot
 * and character, skill and design data, taken from live battle data or given directly; both
 * constructors derive the same packed unique index.
 */
using UnityEngine;


public class SummaryData {
	private uint _value;
	private int _wave = 1;
	private int _gridIndex;
	private uint _uniqueIndex;
	private int _characterValue;

	private CharBasic _charBasic;
	private SkillBasic _skillBasic;
	private CharDesignBasic _charDesignBasic;
	private TeamType _teamType;

	public SummaryData(BattleCharData _charData, uint _v) {
		this._value = _v;
		
		this._teamType = _charData.GetTeam();

		this._charBasic = _charData.GetChar();
		this._skillBasic = _charData.GetSkill();

		this._gridIndex = _charData.GetGridIndex();
		// Only the enemy team records the current wave; every other team is recorded as wave 1.
		this._wave = (_charData.GetTeam() == BattlePlayManager.GetEnemyTeam()) ? BattleSummaryManager.GetCurrentWave() : 1;

		// Packs slot, team, wave and character code into decimal places; grid 2, team value 1,
		// wave 3 and code 42 give 30000000 + 1000000 + 300000 + 42 = 31300042.
		this._uniqueIndex = (uint)((this._gridIndex + 1) * 10000000) + (uint)(int)this._teamType * 1000000 + (uint)(this._wave * 100000) + (uint)this._charBasic._code;
		this._characterValue = _charData.GetCharacterValue(true);
		int _swapCode = _charData.GetPrevCostumeCode();
		// A previous costume code of -1 means none, so the current design is kept; otherwise the
		// design of that earlier costume is used.
		if(_swapCode != -1) this._charDesignBasic = _charData.GetChar().GetCharDesignBasic(_swapCode);
		else this._charDesignBasic = _charData.GetCharDesignBasic();
	}

	public SummaryData(int _gridIndex, int _wave, int _characterValue, TeamType _teamType, CharBasic _charBasic, SkillBasic _skillBasic, CharDesignBasic _charDesignBasic, uint _v) {
		this._value = _v;

		this._teamType = _teamType;

		this._charBasic = _charBasic;
		this._skillBasic = _skillBasic;
		this._charDesignBasic = _charDesignBasic;

		this._gridIndex = _gridIndex;
		this._wave = _wave;
		this._uniqueIndex = (uint)((this._gridIndex + 1) * 10000000) + (uint)(int)this._teamType * 1000000 + (uint)(this._wave * 100000) + (uint)this._charBasic._code;
		this._characterValue = _characterValue;
	}

	/// <summary>
	/// Adds to the value total held for this character.
	/// </summary>
	public void AddValue(uint _v) { this._value += _v; }
	public uint GetValue() { return this._value; }
	public int GetWave() { return this._wave; }

	public int GetGridIndex() { return this._gridIndex; }
	public uint GetUniqueIndex() { return this._uniqueIndex; }
	public int GetCharacterValue() { return this._characterValue; }

	public TeamType GetTeam() { return this._teamType; }
	public CharBasic GetChar() { return this._charBasic; }
	public SkillBasic GetSkill() { return this._skillBasic; }
	public CharDesignBasic GetCharDesignBasic() { return this._charDesignBasic; }
}
