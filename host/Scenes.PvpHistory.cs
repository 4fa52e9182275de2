// The duels' battle history deck window, which a history row's review opens, and the arena battle's enemy give-up window.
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

		/// <summary>
		/// The arena battle's enemy give-up window (GameWidgetArena._objectArenaEnemyGiveUpWindow), which a reply saying that the
		/// opponent left opens: its message takes its text; after a second it sends the mode's give-up clear, whose result the
		/// battle's GameResultManager (on "_GameManager") shows.
		/// </summary>
		static GameObject EnemyGiveUpWindow(GameObject _widgetArena, GameObject _gameManager)
		{
			ArenaEnemyGiveUpWindow _window = Add<ArenaEnemyGiveUpWindow>(Child(_widgetArena, "ArenaEnemyGiveUpWindow", false));
			_window._objectGameWidgetArena = _widgetArena;
			_window._objectGameResultManager = _gameManager;
			_window._inActiveSeconds = 1f;
			Labels(Fill(_window)._objectMessage);
			return _window.gameObject;
		}
	}
}
