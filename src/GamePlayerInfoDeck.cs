/*
 * Shows another player's battle deck for the duel, guild war or new star duel tab. SetPlayerDeck
 * must be called first, because every other method reads the stored card data. SetDeckInfo either
 * asks the server for that tab's deck list and finishes in the matching Set...Deck callback, or
 * calls that method right away when the sync check is false. Each Set...Deck shows the deck grid
 * with the tab's battle data when the deck count is above zero. Otherwise it shows the empty-deck
 * object instead. Any other tab value changes nothing.
 */
using UnityEngine;

public class GamePlayerInfoDeck : MonoBehaviour
{
	public GameObject _objectDeckGrid;

	public GameObject _objectDeckEmpty;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private void SetPlayerDeck(GamePlayerInfoCardBasic _playerInfo)
	{
		_gamePlayerInfoBasic = _playerInfo;
	}

	private void SetDeckInfo(GamePlayerInfoUITab _tabIndex)
	{
		switch (_tabIndex)
		{
		case GamePlayerInfoUITab.GPIUT_DUEL:
			// When the sync check is true, the deck is fetched first and SetDuelDeck runs only
			// when the request completes.
			if (_gamePlayerInfoBasic.IsBattleDeckSync(_tabIndex))
			{
				OtherUserDuelDeckList request2 = new OtherUserDuelDeckList(_gamePlayerInfoBasic.GetUserIndex(), SetDuelDeck);
				WebServerModule.instance.Request(request2);
			}
			else
			{
				SetDuelDeck();
			}
			break;
		case GamePlayerInfoUITab.GPIUT_GUILDWAR:
			// Guild war decks use their own request type, but the flow is the same as for duel
			// decks.
			if (_gamePlayerInfoBasic.IsBattleDeckSync(_tabIndex))
			{
				GuildwarDeckListRequest request = new GuildwarDeckListRequest(_gamePlayerInfoBasic.GetUserIndex(), SetGuildWarDeck);
				WebServerModule.instance.Request(request);
			}
			else
			{
				SetGuildWarDeck();
			}
			break;
		case GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL:
			// New star duel decks use their own request type, but the flow is the same as for duel
			// decks.
			if (_gamePlayerInfoBasic.IsBattleDeckSync(_tabIndex))
			{
				OtherUserNewStarDuelDeckListRequest request3 = new OtherUserNewStarDuelDeckListRequest(_gamePlayerInfoBasic.GetUserIndex(), SetNewStarDuelDeck);
				WebServerModule.instance.Request(request3);
			}
			else
			{
				SetNewStarDuelDeck();
			}
			break;
		}
	}

	private void SetDuelDeck()
	{
		// The grid and the empty object are always switched as a pair, so only one of them is
		// visible.
		if (_gamePlayerInfoBasic.GetDeckCount(GamePlayerInfoUITab.GPIUT_DUEL) > 0)
		{
			_objectDeckEmpty.SetActive(false);
			_objectDeckGrid.SetActive(true);
			_objectDeckGrid.SendMessage("SetSimpleBattleDataListHideSequence", _gamePlayerInfoBasic.GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_DUEL));
		}
		else
		{
			_objectDeckGrid.SetActive(false);
			_objectDeckEmpty.SetActive(true);
		}
	}

	private void SetGuildWarDeck()
	{
		if (_gamePlayerInfoBasic.GetDeckCount(GamePlayerInfoUITab.GPIUT_GUILDWAR) > 0)
		{
			_objectDeckEmpty.SetActive(false);
			_objectDeckGrid.SetActive(true);
			_objectDeckGrid.SendMessage("SetSimpleBattleDataListHideSequence", _gamePlayerInfoBasic.GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_GUILDWAR));
		}
		else
		{
			_objectDeckGrid.SetActive(false);
			_objectDeckEmpty.SetActive(true);
		}
	}

	private void SetNewStarDuelDeck()
	{
		if (_gamePlayerInfoBasic.GetDeckCount(GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL) > 0)
		{
			_objectDeckEmpty.SetActive(false);
			_objectDeckGrid.SetActive(true);
			_objectDeckGrid.SendMessage("SetSimpleBattleDataListHideSequence", _gamePlayerInfoBasic.GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL));
		}
		else
		{
			_objectDeckGrid.SetActive(false);
			_objectDeckEmpty.SetActive(true);
		}
	}
}
