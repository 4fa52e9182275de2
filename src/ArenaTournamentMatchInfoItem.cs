/*
 * Shows one bracket match, a top and a bottom player, and moves a winner up to the next slot. The
 * owning container configures each item through messages: event target, upper slot, side, and
 * default and required win counts. SetData draws names, ranks, highlights and greyed-out losers.
 * When a player's wins pass the slot's threshold, it sends that player to the upper item as its
 * top or bottom player, together with the round and group. The upper item stores these values
 * without drawing them, and draws them only when UpdateData is called. SetEmpty clears both
 * players, so a later UpdateData draws nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// The values passed between the container, the items and the detail window. _emptyStateIndex of -1
/// turns off the empty-seat labels.
/// </summary>
public struct ArenaTournamentMatchInfo
{
	public int _roundType;
	public int _groupIndex;
	public int _emptyStateIndex;
	public ArenaTournamentPlayerInfo _player1;
	public ArenaTournamentPlayerInfo _player2;

	/// <summary>
	/// The round type defaults to 0, and the group and empty-state indices default to -1.
	/// </summary>
	public ArenaTournamentMatchInfo(ArenaTournamentPlayerInfo _player1, ArenaTournamentPlayerInfo _player2, int _roundType = 0, int _groupIndex = -1, int _emptyStateIndex = -1)
	{
		this._player1 = _player1;
		this._player2 = _player2;
		this._roundType = _roundType;
		this._groupIndex = _groupIndex;
		this._emptyStateIndex = _emptyStateIndex;
	}
}

public class ArenaTournamentMatchInfoItem : MonoBehaviour
{
	public GameObject _objectEmptyState1;
	public GameObject _objectPlayerName1;
	public GameObject _objectPlayerRank1;
	public GameObject _objectPlayerDisable1;
	public GameObject _objectCheerPlayerHighlight1;

	public GameObject _objectEmptyState2;
	public GameObject _objectPlayerName2;
	public GameObject _objectPlayerRank2;
	public GameObject _objectPlayerDisable2;
	public GameObject _objectCheerPlayerHighlight2;

	/// <summary>
	/// Wins a player has already earned on reaching this slot. It is added to _requireWinCount to
	/// form the advancement threshold.
	/// </summary>
	private int _defaultWinCount;
	private int _requireWinCount;

	/// <summary>
	/// The next bracket item that receives this match's winner. It is null for the last slot.
	/// </summary>
	private GameObject _objectUpper;
	private GameObject _objectEventTrigger;

	private ArenaTournamentMatchInfo _matchInfo;

	/// <summary>
	/// Chooses whether the winner fills the top or the bottom side of the upper item.
	/// </summary>
	private bool _nextTopPosition = true;

	public void OnClickMatchInfo()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			// The struct is boxed by SendMessage, so the receiver gets a copy of the current match
			// data.
			_objectEventTrigger.SendMessage("OnClickMatchInfo", _matchInfo);
		}
	}

	void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	void SetUpperObject(GameObject _objectUpper)
	{
		this._objectUpper = _objectUpper;
	}

	void SetNextTopPosition(bool _isSet)
	{
		_nextTopPosition = _isSet;
	}

	void SetDefaultWinCount(int _defaultWinCount)
	{
		this._defaultWinCount = _defaultWinCount;
	}

	void SetRequireWinCount(int _requireWinCount)
	{
		this._requireWinCount = _requireWinCount;
	}

	void SetEmpty()
	{
		// With both players null, UpdateData returns early and the slot stays blank.
		_matchInfo._player1 = null;
		_matchInfo._player2 = null;

		_objectPlayerDisable1.SetActive(false);
		_objectPlayerDisable2.SetActive(false);

		_objectCheerPlayerHighlight1.SetActive(false);
		_objectCheerPlayerHighlight2.SetActive(false);

		_objectPlayerName1.SetActive(false);
		_objectPlayerName2.SetActive(false);

		_objectPlayerRank1.SetActive(false);
		_objectPlayerRank2.SetActive(false);

		_objectEmptyState1.SetActive(false);
		_objectEmptyState2.SetActive(false);
	}

	void SetData(ArenaTournamentMatchInfo _matchInfo)
	{
		this._matchInfo = _matchInfo;

		ArenaTournamentPlayerInfo topPlayerInfo = _matchInfo._player1;
		ArenaTournamentPlayerInfo bottomPlayerInfo = _matchInfo._player2;

		// A player with OwnerIndex 0 counts as an empty seat for display, but still takes part in
		// the win comparison below.
		if (topPlayerInfo != null && topPlayerInfo.OwnerIndex != 0)
		{
			_objectPlayerName1.SetActive(true);
			_objectPlayerRank1.SetActive(true);

			_objectPlayerName1.SendMessage("SetText", topPlayerInfo.Name);
			// Local text 3073 is a template whose "@" is replaced by the player's rank.
			_objectPlayerRank1.SendMessage("SetText", LocalTextData.GetLocalText(3073).Replace("@", topPlayerInfo.Rank.ToString()));
		}
		else
		{
			SetEmptyStateText(_matchInfo, _objectEmptyState1, 1);
		}

		if (bottomPlayerInfo != null && bottomPlayerInfo.OwnerIndex != 0)
		{
			_objectPlayerName2.SetActive(true);
			_objectPlayerRank2.SetActive(true);

			_objectPlayerName2.SendMessage("SetText", bottomPlayerInfo.Name);
			_objectPlayerRank2.SendMessage("SetText", LocalTextData.GetLocalText(3073).Replace("@", bottomPlayerInfo.Rank.ToString()));
		}
		else
		{
			SetEmptyStateText(_matchInfo, _objectEmptyState2, 2);
		}

		SetHighlight(topPlayerInfo, _objectCheerPlayerHighlight1);
		SetHighlight(bottomPlayerInfo, _objectCheerPlayerHighlight2);

		// When both players are present, the player with fewer wins is greyed out. A tie greys out
		// whichever player has any losses.
		if (topPlayerInfo != null && bottomPlayerInfo != null)
		{
			if (topPlayerInfo.WinCount != bottomPlayerInfo.WinCount)
			{
				bool _isTopWin = topPlayerInfo.WinCount > bottomPlayerInfo.WinCount;

				ArenaTournamentPlayerInfo upperPlayer = (_isTopWin == true ? topPlayerInfo : bottomPlayerInfo);

				_objectPlayerDisable1.SetActive(!_isTopWin);
				_objectPlayerDisable2.SetActive(_isTopWin);

				// The winner moves up only when its wins pass default plus required. For example,
				// in the 16 round a first-match slot has 0+3, so 4 wins advance the player and 3
				// do not.
				if (upperPlayer.WinCount > (_defaultWinCount + _requireWinCount)
				    && _objectUpper != null)
				{
					if (_nextTopPosition == true)
					{
						_objectUpper.SendMessage("SetTopPlayer", upperPlayer);
					}
					else
					{
						_objectUpper.SendMessage("SetBottomPlayer", upperPlayer);
					}
				}
			}
			else
			{
				// A tie means the match is not decided, so only players with recorded losses are
				// greyed out.
				_objectPlayerDisable1.SetActive(topPlayerInfo.LoseCount == 0 ? false : true);
				_objectPlayerDisable2.SetActive(bottomPlayerInfo.LoseCount == 0 ? false : true);		
			}
		}
		else
		{
			if (topPlayerInfo != null)
			{
				// With only one player, the other side is never greyed out. The present player
				// either advances past the threshold or is greyed out if it has losses.
				_objectPlayerDisable2.SetActive(false);

				if (topPlayerInfo.WinCount > (_defaultWinCount + _requireWinCount))
				{
					if (_objectUpper != null)
					{
						if (_nextTopPosition == true)
						{
							_objectUpper.SendMessage("SetTopPlayer", topPlayerInfo);
						}
						else
						{
							_objectUpper.SendMessage("SetBottomPlayer", topPlayerInfo);
						}
					}
				}
				else
				{
					_objectPlayerDisable1.SetActive(topPlayerInfo.LoseCount == 0 ? false : true);
				}
			}

			if (bottomPlayerInfo != null)
			{
				_objectPlayerDisable1.SetActive(false);

				if (bottomPlayerInfo.WinCount > (_defaultWinCount + _requireWinCount))
				{
					if (_objectUpper != null)
					{
						if (_nextTopPosition == true)
						{
							_objectUpper.SendMessage("SetTopPlayer", bottomPlayerInfo);
						}
						else
						{
							_objectUpper.SendMessage("SetBottomPlayer", bottomPlayerInfo);
						}
					}
				}
				else
				{
					_objectPlayerDisable2.SetActive(bottomPlayerInfo.LoseCount == 0 ? false : true);
				}
			}
		}

		// The upper item takes its round and group from this match, since the container does not
		// set them itself.
		if (_objectUpper != null)
		{
			_objectUpper.SendMessage("SetRoundType", _matchInfo._roundType);
			_objectUpper.SendMessage("SetGroupIndex", _matchInfo._groupIndex);
		}
	}

	void SetRoundType(int _roundType)
	{
		_matchInfo._roundType = _roundType;
	}

	void SetGroupIndex(int _groupIndex)
	{
		_matchInfo._groupIndex = _groupIndex;
	}

	void SetHighlight(ArenaTournamentPlayerInfo _playerInfo, GameObject _objectHighlight)
	{
		// The highlight is shown only when cheer info exists for the player's owner index.
		// Otherwise it stays off.
		_objectHighlight.SetActive(false);
		
		if (_playerInfo != null)
		{
			ArenaTournamentCheerInfo cheerInfo = ArenaTournamentManager.GetCheerInfoByOwnerIndex(_playerInfo.OwnerIndex);

			if (cheerInfo == null)
			{
				return;
			}

			_objectHighlight.SetActive(true);
		}
	}

	void SetTopPlayer(ArenaTournamentPlayerInfo _playerInfo)
	{
		// Only stores the player. Nothing is drawn until UpdateData or SetData runs.
		_matchInfo._player1 = _playerInfo;
	}

	void SetBottomPlayer(ArenaTournamentPlayerInfo _playerInfo)
	{
		_matchInfo._player2 = _playerInfo;
	}

	void UpdateData()
	{
		// Slots that no lower match has filled keep the blank look from SetEmpty.
		if (_matchInfo._player1 == null && _matchInfo._player2 == null)
		{
			return;
		}

		SetData(_matchInfo);
	}

	void SetEmptyStateText(ArenaTournamentMatchInfo _matchInfo, GameObject _objectEmptyState, int _index)
	{
		// Labels appear only before the relevant step is reached. After that step an empty side
		// shows nothing.
		if (_matchInfo._emptyStateIndex != -1)
		{
			if (_matchInfo._roundType == (int)ArenaTournamentMatchRoundType.ATMRT_ROUND_GROUP)
			{
				ArenaTournamentStep currentStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();

				if (currentStep < ArenaTournamentStep.ATS_16_00)
				{
					// For example, empty-state index 10 on side 2 shows the group title for 12.
					int emptyIndex = _matchInfo._emptyStateIndex + _index;

					_objectEmptyState.SetActive(true);
					_objectEmptyState.SendMessage("SetText", LocalTextData.GetLocalText(733).Replace("@", ArenaTournamentManager.GetGroupTitle(emptyIndex, ArenaTournamentMatchRoundType.ATMRT_ROUND_GROUP)));
				}
			}
			else if (_matchInfo._roundType == (int)ArenaTournamentMatchRoundType.ATMRT_ROUND_16)
			{
				ArenaTournamentStep currentStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();

				if (currentStep < ArenaTournamentStep.ATS_8_00)
				{
					_objectEmptyState.SetActive(true);
					// In the 16 round the label uses the side number, 1 or 2, as the group index.
					_objectEmptyState.SendMessage("SetText", LocalTextData.GetLocalText(733).Replace("@", ArenaTournamentManager.GetGroupTitle(_index, ArenaTournamentMatchRoundType.ATMRT_ROUND_16)));
				}
			}
		}
	}
}
