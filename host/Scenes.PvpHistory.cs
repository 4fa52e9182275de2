// The duels' battle history deck window, which a history row's review opens.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// A duel window's history deck window (DuelHistoryGrid._objectHistoryDeckWindow): both decks (a DuelHistoryDeckGrid a
		/// side, which makes its icons), both players' names, ratings and tier icons, the player's result and rating change, the
		/// battle's time, and its replay button's handler; its ModalWindow answers its close.
		/// </summary>
		static GameObject HistoryDeckWindow(GameObject _parent)
		{
			GameObject _window = Modal(Child(_parent, "DuelBattleHistoryDeckWindow", false));
			DuelBattleHistoryDeckWindow _deckWindow = Add<DuelBattleHistoryDeckWindow>(_window);
			_deckWindow._objectBludeDeck = AddChild<DuelHistoryDeckGrid>(_window, "BlueDeck", true).gameObject;
			_deckWindow._objectBludeDeck.GetComponent<DuelHistoryDeckGrid>()._battleTeamType = TeamType.TEAM_BLUE;
			_deckWindow._objectRedDeck = AddChild<DuelHistoryDeckGrid>(_window, "RedDeck", true).gameObject;
			_deckWindow._objectRedDeck.GetComponent<DuelHistoryDeckGrid>()._battleTeamType = TeamType.TEAM_RED;
			Fill(_deckWindow);
			return _window;
		}
	}
}
