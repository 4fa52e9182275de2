/*
 * Shows one player in the tournament waiting room: the leader character's illustration, the name
 * and, in observer mode, the usable character list. SetEnterWaitingRoom must be called before
 * SetData, because the illustration variant is chosen from that flag. The illustration and name
 * are set either at once or after a request for other user data completes.
 */
using UnityEngine;

public class ArenaTournamentWaitingRoomPlayerContain : MonoBehaviour 
{
	public GameObject _objectNpc;
	public GameObject _objectPlayerName;
	public GameObject _objectUsableCharContain;
	public string _enterDefaultIllust = "npc1_1";
	public string _notEnterDefaultIllust = "npc1_5";

	private bool _isEnterWaitingRoom = false;
	private ArenaTournamentPlayerInfo _playerInfo;

	private void SetEnterWaitingRoom(bool _isEnterWaitingRoom)
	{
		this._isEnterWaitingRoom = _isEnterWaitingRoom;
	}

	private void SetData(ArenaTournamentPlayerInfo _playerInfo)
	{
		// Null input leaves the previous player and display unchanged.
		if (_playerInfo == null)
		{
			return;
		}

		this._playerInfo = _playerInfo;

		// When IsSync() is true, the card is refreshed by request first, and
		// OnCompleteOtherUserDataRequest runs as its callback.
		if (_playerInfo.PlayerInfoCardBasic.IsSync())
		{
			WebServerModule.instance.Request(new OtherUserDataRequest(_playerInfo.OwnerIndex, OnCompleteOtherUserDataRequest));
		}
		else
		{
			OnCompleteOtherUserDataRequest();
		}

		if (ArenaObserverManager.IsObserverMode)
		{
			// Only observers see the usable character list; otherwise it is hidden.
			_objectUsableCharContain.SetActive(true);
			_objectUsableCharContain.SendMessage("SetData", _playerInfo);
		}
		else
		{
			_objectUsableCharContain.SetActive(false);
		}
	}

	private void OnCompleteOtherUserDataRequest()
	{
		SimpleBattleData charData = _playerInfo.PlayerInfoCardBasic.GetLeaderCharData();
		CharDesignBasic charDesignBasic = charData.GetCharBasic().GetCharDesignBasic(charData._costumeCode);
		if (charDesignBasic != null)
		{
			string defaultIllust = string.Empty;
			if (charDesignBasic.IsIllustrationPrefab)
			{
				// Replaces the last character of the prefab name with "1" for a player who entered
				// or "5" for one who has not. "npc1_3" would become "npc1_1" or "npc1_5", which
				// matches the two default names.
				defaultIllust = string.Format("{0}{1}", charDesignBasic._npcPrefeb.Remove(charDesignBasic._npcPrefeb.Length - 1), _isEnterWaitingRoom ? "1" : "5");
			}
			else
			{
				defaultIllust = _isEnterWaitingRoom ? _enterDefaultIllust : _notEnterDefaultIllust;
			}

			// If no design matches the costume, the illustration is left as is, but the name is
			// still set.
			_objectNpc.SendMessage("SetNpc", defaultIllust);
		}

		_objectPlayerName.SendMessage("SetText", _playerInfo.Name);
	}

	private void SetRotate()
	{
		_objectNpc.SendMessage("SetRotate", new Vector3(0, 180, 0));
	}
}
