/*
 * Fills the player info card for any player, the viewer included. SelectWindow hides every
 * section, then either fetches fresh data while a loading indicator shows or fills the card
 * straight away. OnComplteUserDataRequest then runs each Set* step and hides the loader last. Each
 * step turns its section back on and passes data to it by SendMessage. The last step hands the
 * card to the other-user buttons object, but only when the card is not the viewer's own.
 */
using System;
using UnityEngine;

public class PlayerUserInfoContain : MonoBehaviour
{
	public GameObject _objectDefaultLoading;

	public GameObject _objectPlayerDeck;

	public GameObject _objectNpc;

	public GameObject _objectBackground;

	public GameObject _objectUserIntroduce;

	public GameObject _otherUserLeaderFrameShowButton;

	public GameObject _objectThankyouPoint;

	public GameObject _objectDuel;

	public GameObject _objectNewStarDuel;

	public GameObject _objectGuild;

	public GameObject _objectAchievement;

	public GameObject _objectOtherUserInfo;

	public GameObject _objectUserTitleSort;

	public UILabel _labelUserName;

	public UILabel _labelUserLevel;

	public Transform _transformCharIcon;

	/// <summary>
	/// Prefix shown before the thank-you point total.
	/// </summary>
	public string _thankyouPointImoticon = "♥ ";

	/// <summary>
	/// NPC shown when no costume gives one.
	/// </summary>
	public string _defaultNpc = "npc1_6";

	public Vector3 _iconScale = Vector3.one;

	public Color _colorLeaderFrameTop;

	public Color _colorLeaderFrameBot;

	public Color _colorLeaderFrameEmptyTop;

	public Color _colorLeaderFrameEmptyBot;

	/// <summary>
	/// Leader character icon, created from a prefab on first use and reused after that.
	/// </summary>
	private GameObject _objectCharIcon;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private void CreateIcon()
	{
		if (_objectCharIcon == null)
		{
			// The icon is created only once and is parented under _transformCharIcon with zero
			// position, _iconScale scale and identity rotation. It stays hidden until
			// SetLeaderInfo shows it.
			_objectCharIcon = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject);
			Transform iconTransform = _objectCharIcon.transform;
			iconTransform.parent = _transformCharIcon;
			iconTransform.localPosition = Vector3.zero;
			iconTransform.localScale = _iconScale;
			iconTransform.localRotation = Quaternion.identity;
			_objectCharIcon.SetActive(false);
		}
	}

	private void DisableObject()
	{
		_objectPlayerDeck.SetActive(false);
		_objectDefaultLoading.SetActive(false);
		_objectNpc.SetActive(false);
		_objectThankyouPoint.SetActive(false);
		_objectUserTitleSort.SetActive(false);
		_objectUserIntroduce.SetActive(false);
		_otherUserLeaderFrameShowButton.SetActive(false);
		_objectDuel.SetActive(false);
		_objectNewStarDuel.SetActive(false);
		_objectGuild.SetActive(false);
		_objectAchievement.SetActive(false);
		_objectBackground.SetActive(false);
		_objectOtherUserInfo.SetActive(false);
		// The icon may not exist yet, so it is checked before it is hidden.
		if ((bool)_objectCharIcon)
		{
			_objectCharIcon.SetActive(false);
		}
	}

	private void SelectWindow(GamePlayerInfoCardBasic _basic)
	{
		// Every section is hidden first, so sections that a later step does not turn on stay
		// hidden.
		DisableObject();
		_gamePlayerInfoBasic = _basic;
		// Synced cards get fresh data from the server; other cards are drawn from the data already
		// held.
		if (_gamePlayerInfoBasic.IsSync())
		{
			_objectDefaultLoading.SetActive(true);
			if (_gamePlayerInfoBasic.GetUserIndex() != 0)
			{
				WebServerModule.instance.Request(new OtherUserDataRequest(_gamePlayerInfoBasic.GetUserIndex(), OnComplteUserDataRequest));
			}
		}
		else
		{
			OnComplteUserDataRequest();
		}
	}

	private void OnComplteUserDataRequest()
	{
		if (_gamePlayerInfoBasic == null)
		{
			return;
		}
		// When LoadingManager reports this state, the sections are not filled, which leaves the
		// card hidden or showing the loader.
		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}
		SetTitle();
		SetLeaderInfo();
		SetThankyouPointInfo();
		SetDuelInfo();
		SetNewStarDuelInfo();
		SetGuildInfo();
		SetAchievementInfo();
		SetMainNpc();
		SetOtherUserInfo();
		_objectDefaultLoading.SetActive(false);
	}

	private void SetTitle()
	{
		_objectUserTitleSort.SetActive(true);
		_labelUserName.text = _gamePlayerInfoBasic.GetPlayerName();
		// Level label is the local prefix text followed by the number, with no separator.
		_labelUserLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _gamePlayerInfoBasic.GetPlayerLevel());
		_objectUserTitleSort.SendMessage("Sort");
		_objectUserIntroduce.SetActive(true);
		_objectUserIntroduce.SendMessage("SetUserIntroduce", _gamePlayerInfoBasic);
	}

	private void SetLeaderInfo()
	{
		SimpleBattleData leaderCharData = _gamePlayerInfoBasic.GetLeaderCharData();
		CharBasic charBasic = leaderCharData.GetCharBasic();
		if (charBasic != null)
		{
			CreateIcon();
			_objectCharIcon.SetActive(true);
			_objectCharIcon.SendMessage("OnColliderEnabled", false);
			// The icon image comes from the leader's costume design, and _magicValue1 is used as
			// the frame code.
			_objectCharIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(leaderCharData._costumeCode)._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType", charBasic._type);
			_objectCharIcon.SendMessage("SetStar", charBasic);
			_objectCharIcon.SendMessage("SetFrame", leaderCharData._magicValue1);
			_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(leaderCharData._level, charBasic._growthInfo._maxLevel));
			ResourcesBasic resourcesBasic = null;
			_otherUserLeaderFrameShowButton.SetActive(true);
			// A frame code of 0 skips the lookup, so both zero and an unknown code get the
			// empty-frame text and colours.
			if (leaderCharData._magicValue1 != 0)
			{
				resourcesBasic = ResourcesData.GetResourcesBasicByCode(leaderCharData._magicValue1);
			}
			if (resourcesBasic != null)
			{
				_otherUserLeaderFrameShowButton.SendMessage("SetText", resourcesBasic._name);
				_otherUserLeaderFrameShowButton.SendMessage("SetTextTopGradation", _colorLeaderFrameTop);
				_otherUserLeaderFrameShowButton.SendMessage("SetTextBottomGradation", _colorLeaderFrameBot);
			}
			else
			{
				_otherUserLeaderFrameShowButton.SendMessage("SetText", LocalTextData.GetLocalText(1760));
				_otherUserLeaderFrameShowButton.SendMessage("SetTextTopGradation", _colorLeaderFrameEmptyTop);
				_otherUserLeaderFrameShowButton.SendMessage("SetTextBottomGradation", _colorLeaderFrameEmptyBot);
			}
		}
		else
		{
			if ((bool)_objectCharIcon)
			{
				_objectCharIcon.SetActive(false);
			}
			GameUtil.Log("_charBasic is null : Code : " + _gamePlayerInfoBasic.GetLeaderCharData()._code);
		}
	}

	private void SetThankyouPointInfo()
	{
		_objectThankyouPoint.SetActive(true);
		_objectThankyouPoint.SendMessage("SetText", string.Format("{0}{1}", _thankyouPointImoticon, _gamePlayerInfoBasic.GetPlayerThanksPoint().ToString()));
	}

	private void SetDuelInfo()
	{
		DuelBattleTierBasic duelBattleTierBasic = null;
		// The viewer's own tier comes from DuelModeManager's current tier; other players' tiers
		// are looked up from their rank and rating.
		duelBattleTierBasic = ((!_gamePlayerInfoBasic.IsOwner()) ? DuelModeData.GetTierBasic(_gamePlayerInfoBasic.GetPlayerDuelRank(), _gamePlayerInfoBasic.GetPlayerDuelRating()) : DuelModeManager.GetCurrentDuelTierBasic());
		if (duelBattleTierBasic != null)
		{
			_objectDuel.SetActive(true);
			_objectDuel.SendMessage("SetInfo", duelBattleTierBasic);
			_objectDuel.SendMessage("SetBattleCountButton", _gamePlayerInfoBasic.IsOwner());
		}
		else
		{
			_objectDuel.SetActive(false);
		}
	}

	private void SetNewStarDuelInfo()
	{
		NewStarDuelBattleModeData data = NewStarDuelData.GetData();
		NewStarDuelTierBasic newStarDuelTierBasic = null;
		newStarDuelTierBasic = ((!_gamePlayerInfoBasic.IsOwner()) ? NewStarDuelData.GetTierBasic(_gamePlayerInfoBasic.GetPlayerNewStarDuelRank(), _gamePlayerInfoBasic.GetPlayerNewStarDuelRating()) : NewStarDuelManager.GetCurrentDuelTierBasic());
		// This section is shown only if a tier was found and the mode's open flag is not 0.
		if (newStarDuelTierBasic != null && data._openNewStarDuelMode != 0)
		{
			_objectNewStarDuel.SetActive(true);
			_objectNewStarDuel.SendMessage("SetInfo", newStarDuelTierBasic);
			_objectNewStarDuel.SendMessage("SetBattleCountButton", _gamePlayerInfoBasic.IsOwner());
		}
		else
		{
			_objectNewStarDuel.SetActive(false);
		}
	}

	private void SetGuildInfo()
	{
		_objectGuild.SetActive(true);
		// A null or empty guild name counts as no guild, which shows the no-guild text and
		// disables the section's parts. The mark index is still sent in either case.
		if (string.IsNullOrEmpty(_gamePlayerInfoBasic.GetPlayerGuildName()))
		{
			_objectGuild.SendMessage("SetText", LocalTextData.GetLocalText(1930));
			_objectGuild.SendMessage("AllDisable");
		}
		else
		{
			_objectGuild.SendMessage("SetText", LocalTextData.GetLocalText(10055));
			_objectGuild.SendMessage("SetGuildName", _gamePlayerInfoBasic.GetPlayerGuildName());
		}
		_objectGuild.SendMessage("SetInfo", _gamePlayerInfoBasic.GetPlayerGuildMarkIndex());
		_objectGuild.SendMessage("Sort");
	}

	private void SetAchievementInfo()
	{
		AchieveScoreBasic achievementScoreBasic = MissionData.GetAchievementScoreBasic(_gamePlayerInfoBasic.GetAchievementScore());
		// With no score entry, the background and achievement sections stay hidden from
		// DisableObject.
		if (achievementScoreBasic != null)
		{
			_objectBackground.SetActive(true);
			_objectBackground.SendMessage("ChangeSpriteByPath", achievementScoreBasic._backgrounPath);
			_objectAchievement.SetActive(true);
			_objectAchievement.SendMessage("ChangeSpriteByPath", achievementScoreBasic._iconPath);
			_objectAchievement.SendMessage("SetText", LocalTextData.GetLocalText(1927).Replace("@", _gamePlayerInfoBasic.GetAchievementScore().ToString()));
		}
	}

	private void SetMainNpc()
	{
		_objectNpc.SetActive(true);
		string text = _defaultNpc;
		// The NPC is picked from the costume design: _npcPrefebR is used unless it is the literal
		// "none", otherwise _npcPrefeb. Example: if _npcPrefebR is "none", _npcPrefeb is shown.
		if (_gamePlayerInfoBasic.GetMainCharCostumeCode() != 0)
		{
			CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_gamePlayerInfoBasic.GetMainCharCostumeCode());
			if (costumeBasic != null && costumeBasic.GetCharDesignBasic() != null)
			{
				text = costumeBasic.GetCharDesignBasic()._npcPrefeb;
				if (costumeBasic.GetCharDesignBasic()._npcPrefebR != "none")
				{
					text = costumeBasic.GetCharDesignBasic()._npcPrefebR;
				}
			}
		}
		// The same name selects both the NPC and its voice file, and any NPC talk in progress is
		// stopped in between.
		_objectNpc.SendMessage("ShowNpc", text);
		_objectNpc.SendMessage("StopTalkNpc");
		_objectNpc.SendMessage("SetVoiceFile", text);
	}

	private void SetOtherUserInfo()
	{
		// Other-user actions are never shown on the viewer's own card.
		if (!_gamePlayerInfoBasic.IsOwner())
		{
			_objectOtherUserInfo.SetActive(true);
			_objectOtherUserInfo.SendMessage("SetOtherUserInfo", _gamePlayerInfoBasic);
		}
	}

	public void OnClickOtherUserLeaderFrameShow()
	{
		SimpleBattleData leaderCharData = _gamePlayerInfoBasic.GetLeaderCharData();
		// The frame viewer opens only when the leader has a frame code other than 0.
		if (leaderCharData._magicValue1 != 0 && (bool)FindObjectManager.instance)
		{
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(6, _gamePlayerInfoBasic.GetLeaderCharData()._magicValue1, 1, 0u, 0u, null, null, "OnCompleteClose", false, 0));
		}
	}
}
