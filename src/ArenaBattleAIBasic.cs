using System.Collections.Generic;

/// <summary>
/// One AI opponent of the arena's PvE mode. _deckInfo lists its characters as "code:level"
/// pairs separated by '*'; the first is the leader, and each stands on the cell of its place in the list.
/// </summary>
public class ArenaBattleAIBasic
{
	public int _code;
	public string _stageName = string.Empty;
	public int _stageOpenRating;
	public int _aiStageRating;
	public string _deckInfo = string.Empty;

	public List<SimpleBattleData> GetDeckList()
	{
		List<SimpleBattleData> _list = new List<SimpleBattleData>();
		string[] _chars = _deckInfo.Split('*');
		for (int i = 0; i < _chars.Length; i++)
		{
			string[] _values = _chars[i].Split(':');
			int _charCode;
			short _level;
			if (_values.Length == 2 && int.TryParse(_values[0], out _charCode) && short.TryParse(_values[1], out _level))
				_list.Add(new SimpleBattleData(_charCode, _level, 0, 0, 0, i, (byte)i, 0, 0, 0, 0, false));
		}
		return _list;
	}

	/// <summary>
	/// A new random seed for a battle against this AI in the mode.
	/// </summary>
	public int GetCreateSeed(ArenaAIModeType _modeType)
	{
		return new System.Random(_code * 31 + (int)_modeType + System.Environment.TickCount).Next();
	}
}
