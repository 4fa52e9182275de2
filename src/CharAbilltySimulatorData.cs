/// <summary>
/// The character and level previewed in the ability simulator. Grades step along the evolution
/// chain (_nextCharCode), and the level stays between 1 and the grade's maximum.
/// </summary>
public class CharAbilltySimulatorData
{
	private CharBasic _charBasic;
	private int _level;

	public CharAbilltySimulatorData(CharBasic _basic, int _charLevel)
	{
		_charBasic = _basic;
		_level = _charLevel;
		// Clamps the level passed in, so 70 on a grade whose maximum is 60 starts at 60, and 0 or
		// less starts at 1.
		ClampLevel();
	}

	public CharBasic GetCurrentBasic() { return _charBasic; }
	public int GetCurrentLevel() { return _level; }

	/// <summary>
	/// AddLevel and MinusLevel step only when these checks pass, so stepping by one never leaves
	/// the range 1 to the grade's maximum.
	/// </summary>
	public bool IsAbleAddLevel() { return _level < _charBasic._growthInfo._maxLevel; }
	public bool IsAbleMinusLevel() { return _level > 1; }
	public bool IsAbleNextGrade() { return CharInfoData.GetCharBasicByCode(_charBasic._nextCharCode) != null; }
	public bool IsAblePrevGrade() { return CharInfoData.GetBeforeEvolutionCharByCode(_charBasic._code) != null; }

	public void AddLevel()
	{
		if (IsAbleAddLevel())
			++_level;
	}

	public void MinusLevel()
	{
		if (IsAbleMinusLevel())
			--_level;
	}

	public void NextGrade()
	{
		CharBasic _next = CharInfoData.GetCharBasicByCode(_charBasic._nextCharCode);
		if (_next == null)
			return;

		_charBasic = _next;
		// A new grade can have a lower maximum, so the kept level is clamped again: level 50
		// moving to a grade with maximum 40 becomes 40.
		ClampLevel();
	}

	public void PrevGrade()
	{
		CharBasic _prev = CharInfoData.GetBeforeEvolutionCharByCode(_charBasic._code);
		if (_prev == null)
			return;

		_charBasic = _prev;
		ClampLevel();
	}

	private void ClampLevel()
	{
		if (_level > _charBasic._growthInfo._maxLevel)
			_level = _charBasic._growthInfo._maxLevel;

		// The floor is checked after the cap, so the level ends at 1 even if a grade's maximum
		// were below 1.
		if (_level < 1)
			_level = 1;
	}
}
