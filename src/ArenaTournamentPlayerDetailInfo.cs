/*
 * Shows one tournament player's detail panel: rank, name, cheers received, duel tier, last access
 * time, previous tournament result, and the cheer and champion vote buttons. SetInfo fills the
 * panel from an ArenaTournamentPlayerInfo, and SetEmpty resets it to dashes with every action
 * disabled. Duel tier and access time are written only after other user data is ready, either at
 * once or from a request callback. Each cheer or vote button sends a web request with the stored
 * player, and when it completes the event trigger is sent "RefreshDetailInfo".
 */
using UnityEngine;
using System;

public class ArenaTournamentPlayerDetailInfo : MonoBehaviour
{
	public GameObject _objectArenaTournamentWindow;
	public GameObject _objectPlayerRank;
	public GameObject _objectPlayerName;
	public GameObject _objectReceiveCheerCount;
	public GameObject _objectDuelTierName;
	public GameObject _objectDuelTierIcon;
	public GameObject _objectDuelSort;
	public GameObject _objectAccessTime;
	public GameObject _objectPrevTournamentRank;
	public GameObject _objectInfoButton;
	public GameObject _objectCheerButton;
	public GameObject _objectCheerCancelButton;
	public GameObject _objectChampionVoteButton;
	public GameObject _objectChampionVoteCancelButton;
	public Color _colorAccessTimeGreen;
	public Color _colorAccessTimeNormal;

	/// <summary>
	/// Second counts used as thresholds for choosing the access time format.
	/// </summary>
	private readonly int ONE_DAYS_SECONDS = 60 * 60 * 24;
	private readonly int ONE_HOUR_SECONDS = 60 * 60;
	private readonly int ONE_MIN_SECONDS = 60;

	/// <summary>
	/// Receives "OpenPlayerInfo" and "RefreshDetailInfo"; messages go out only while it is set and
	/// active in the hierarchy.
	/// </summary>
	private GameObject _objectEventTrigger;
	/// <summary>
	/// Player last passed to SetInfo; the cheer and vote requests send this value.
	/// </summary>
	private ArenaTournamentPlayerInfo _playerInfo;

	public void OnClickInfo()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy && _playerInfo != null)
		{
			_objectEventTrigger.SendMessage("OpenPlayerInfo", _playerInfo.OwnerIndex);
		}
	}

	/// <summary>
	/// Cheer and champion vote share one request type, and cancel shares another; the cheer type
	/// value tells them apart.
	/// </summary>
	public void OnClickCheer()
	{
		WebServerModule.instance.Request(new ArenaTournamentCheerRequest(_objectArenaTournamentWindow
			, (int)ArenaTournamentCheerType.ATCT_CHEER, _playerInfo, OnCompleteRequest));
	}

	public void OnClickCheerCancel()
	{
		WebServerModule.instance.Request(new ArenaTournamentCheerCancelRequest(_objectArenaTournamentWindow
			, (int)ArenaTournamentCheerType.ATCT_CHEER, _playerInfo, OnCompleteRequest));
	}

	public void OnClickChampionVote()
	{
		WebServerModule.instance.Request(new ArenaTournamentCheerRequest(_objectArenaTournamentWindow
			, (int)ArenaTournamentCheerType.ATCT_CHAMPION, _playerInfo, OnCompleteRequest));
	}

	public void OnClickChampionVoteCancel()
	{
		WebServerModule.instance.Request(new ArenaTournamentCheerCancelRequest(_objectArenaTournamentWindow
			, (int)ArenaTournamentCheerType.ATCT_CHAMPION, _playerInfo, OnCompleteRequest));
	}

	private void OnCompleteRequest()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("RefreshDetailInfo");
		}
	}

	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void SetInfo(ArenaTournamentPlayerInfo _info)
	{
		_playerInfo = _info;

		_objectPlayerRank.SetActive(true);
		// Local text 3073 is a template whose "@" is replaced by the player's rank.
		_objectPlayerRank.SendMessage("SetText", LocalTextData.GetLocalText(3073).Replace("@", _playerInfo.Rank.ToString()));
		_objectPlayerName.SendMessage("SetText", _playerInfo.Name);
		_objectReceiveCheerCount.SendMessage("SetText", _playerInfo.ReceiveCheerCount.ToString());

		// Access time and duel tier may arrive later, from a callback, after the rest of the panel
		// is already filled.
		SetAccessTime();

		_objectPrevTournamentRank.SendMessage("SetText", ArenaTournamentData.GetResultTitleByWinCount(_playerInfo.PrevWinCount));

		SetButton();
	}

	private void SetEmpty()
	{
		_objectPlayerRank.SetActive(false);
		_objectPlayerName.SendMessage("SetText", "-");
		_objectReceiveCheerCount.SendMessage("SetText", "-");
		_objectDuelTierName.SendMessage("SetText", "-");
		_objectDuelTierIcon.SetActive(false);
		// Re-sorts the tier layout after the icon is hidden, so the layout follows the changed
		// content.
		_objectDuelSort.SendMessage("Sort");
		_objectAccessTime.SendMessage("SetText", "-");
		_objectAccessTime.SendMessage("SetTextColor", _colorAccessTimeNormal);
		_objectPrevTournamentRank.SendMessage("SetText", "-");
		_objectInfoButton.SendMessage("SetButtonEnable", false);

		_objectCheerButton.SetActive(true);
		_objectCheerButton.SendMessage("SetButtonEnable", false);
		_objectCheerCancelButton.SetActive(false);
		_objectChampionVoteButton.SetActive(false);
		_objectChampionVoteCancelButton.SetActive(false);
	}

	private void SetDuelTier()
	{
		// A null tier leaves the tier name and icon as they were, for example the dashes from
		// SetEmpty.
		DuelBattleTierBasic duelTierBasic = DuelModeData.GetTierBasic(_playerInfo.PlayerInfoCardBasic.GetPlayerWeekDuelRank(), _playerInfo.PlayerInfoCardBasic.GetPlayerWeekDuelRating());

		if (duelTierBasic == null)
		{
			return;
		}

		_objectDuelTierName.SendMessage("SetText", duelTierBasic._tierName);
		_objectDuelTierIcon.SetActive(true);
		_objectDuelTierIcon.SendMessage("ChangeSpriteByPath", duelTierBasic._tierIconPath);
		_objectDuelSort.SendMessage("Sort");
	}

	private void SetAccessTime()
	{
		// When IsSync() is true, other user data is requested first; otherwise the panel is filled
		// at once from the cached card.
		if (_playerInfo.PlayerInfoCardBasic.IsSync())
		{
			WebServerModule.instance.Request(new OtherUserDataRequest(_playerInfo.OwnerIndex, OnCompleteOtherUserDataRequest));
		}
		else
		{
			OnCompleteOtherUserDataRequest();
		}
	}

	private void OnCompleteOtherUserDataRequest()
	{
		SetDuelTier();

		int accessSeconds = _playerInfo.PlayerInfoCardBasic.GetAccessSeconds();
		TimeSpan ts = new TimeSpan(0,0,accessSeconds);
		string text = string.Empty;
		Color accessTimeColor = _colorAccessTimeNormal;

		// Uses strict greater-than, so exactly 60 seconds shows text 2485. For 5400 s, which is
		// over an hour, the text is ts.Hours=1 and ts.Minutes=30 in green. For 90000 s the text is
		// ts.Days=1 in the normal color.
		if (accessSeconds > ONE_DAYS_SECONDS)
		{
			text = string.Format("{0}{1}", ts.Days, LocalTextData.GetLocalText(2012));
		}
		else
		{
			if (accessSeconds > ONE_HOUR_SECONDS)
			{
				text = string.Format("{0}{1} {2}{3}", ts.Hours, LocalTextData.GetLocalText(10), ts.Minutes, LocalTextData.GetLocalText(2010));
			}
			else
			{
				if (accessSeconds > ONE_MIN_SECONDS)
				{
					text = string.Format("{0}{1}", ts.Minutes, LocalTextData.GetLocalText(2010));
				}
				else
				{
					text = LocalTextData.GetLocalText(2485);
				}
			}

			// Green marks any access within a day; the normal color is kept only for the days
			// branch.
			accessTimeColor = _colorAccessTimeGreen;
		}

		_objectAccessTime.SendMessage("SetText", text);
		_objectAccessTime.SendMessage("SetTextColor", accessTimeColor);
	}

	private void SetButton()
	{
		_objectInfoButton.SendMessage("SetButtonEnable", true);

		// Cheer info is kept per group, so at most one cheer target per group is checked here.
		ArenaTournamentCheerInfo cheerInfo = ArenaTournamentManager.GetCheerInfo(_playerInfo.GroupIndex);

		if (cheerInfo == null)
		{
			// No cheer yet in this group: the cheer button is enabled unless the group cheer is
			// already complete.
			SetCheerButton(!ArenaTournamentManager.IsCompleteGroupCheer());
		}
		else
		{
			// The cancel button appears only for the player this user cheered for. The champion
			// buttons also appear only on that player, so the champion vote depends on an earlier
			// group cheer.
			if (cheerInfo.TargetOwnerIndex == _playerInfo.OwnerIndex)
			{
				_objectCheerButton.SetActive(false);
				_objectCheerCancelButton.SetActive(true);
				_objectCheerCancelButton.SendMessage("SetButtonEnable", true);

				if (ArenaTournamentManager.ChampionCheerTargetOwnerIndex == _playerInfo.OwnerIndex)
				{
					// A player who is also the champion pick cannot have the group cheer canceled
					// until the champion vote is canceled.
					_objectCheerCancelButton.SendMessage("SetButtonEnable", false);

					_objectChampionVoteCancelButton.SetActive(true);
					_objectChampionVoteCancelButton.SendMessage("SetButtonEnable", true);
					_objectChampionVoteButton.SetActive(false);
				}
				else
				{
					_objectChampionVoteButton.SetActive(true);
					// A champion vote can only be made when no champion target is set, which is
					// shown by owner index 0.
					_objectChampionVoteButton.SendMessage("SetButtonEnable", ArenaTournamentManager.ChampionCheerTargetOwnerIndex == 0);
					_objectChampionVoteCancelButton.SetActive(false);
				}
			}
			else
			{
				SetCheerButton(false);
			}
		}

		// Depends on the step enum order: from ATST_MATCH_READY on, every visible button is
		// disabled but stays shown.
		if (ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep() >= ArenaTournamentStepType.ATST_MATCH_READY)
		{
			if (_objectCheerButton.activeInHierarchy)
			{
				_objectCheerButton.SendMessage("SetButtonEnable", false);
			}

			if (_objectCheerCancelButton.activeInHierarchy)
			{
				_objectCheerCancelButton.SendMessage("SetButtonEnable", false);
			}

			if (_objectChampionVoteButton.activeInHierarchy)
			{
				_objectChampionVoteButton.SendMessage("SetButtonEnable", false);
			}

			if (_objectChampionVoteCancelButton.activeInHierarchy)
			{
				_objectChampionVoteCancelButton.SendMessage("SetButtonEnable", false);
			}
		}
	}

	/// <summary>
	/// Shows only the plain cheer button, enabled or not, and hides the cancel and champion
	/// buttons.
	/// </summary>
	private void SetCheerButton(bool _isActive)
	{
		_objectCheerButton.SetActive(true);
		_objectCheerButton.SendMessage("SetButtonEnable", _isActive);
		_objectCheerCancelButton.SetActive(false);
		_objectChampionVoteButton.SetActive(false);
		_objectChampionVoteCancelButton.SetActive(false);
	}
}
