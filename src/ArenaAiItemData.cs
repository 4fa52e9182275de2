using System.Collections.Generic;

/// <summary>
/// One row of the arena AI list: the AI and its deck.
/// </summary>
public class ArenaAiItemData
{
	private ArenaBattleAIBasic _aiBasic;
	private List<SimpleBattleData> _deckList;

	public ArenaAiItemData(ArenaBattleAIBasic _basic)
	{
		_aiBasic = _basic;
		_deckList = _basic.GetDeckList();
	}

	public ArenaBattleAIBasic GetAIBasic() { return _aiBasic; }
	public List<SimpleBattleData> GetSimpleDeckData() { return _deckList; }

	/// <summary>
	/// The first character of the deck; an empty entry for an empty deck.
	/// </summary>
	public SimpleBattleData GetLeaderBattleData()
	{
		if (_deckList.Count == 0)
			return default(SimpleBattleData);

		return _deckList[0];
	}
}
