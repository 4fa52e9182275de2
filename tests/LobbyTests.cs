using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	class Answer : MonoBehaviour
	{
		public List<string> _messages = new List<string>();

		void OnMsgOk()
		{
			_messages.Add("OnMsgOk");
		}
	}

	/// <summary>Each fade-gated tap waits on a completed fade: a fade in after a fade out must complete again.</summary>
	[Fact]
	public void AFadeCompletesEachTimeItIsStarted()
	{
		TestEngine.Reset();
		GameObject _root = new GameObject("BlackScene");
		_root.SetActive(false);
		BlackScene _black = _root.AddComponent<BlackScene>();
		_black._objectPanel = new GameObject("Panel");
		_black._widgetBlack = _black._objectPanel.AddComponent<UIWidget>();
		_root.SetActive(true);
		List<string> _done = new List<string>();

		_black.SetFadeIn(() => _done.Add("in 1"));
		EngineHost.RunFrames(10);
		_black.SetFadeOut(() => _done.Add("out 1"), 0f);
		EngineHost.RunFrames(20);
		_black.SetFadeIn(() => _done.Add("in 2"));
		EngineHost.RunFrames(10);

		Assert.Equal(new[] { "in 1", "out 1", "in 2" }, _done);
		Assert.Equal(BlackSceneState.BSS_FADE_IN, _black.GetCurrentState());
	}

	/// <summary>
	/// The lobby's shared parts: its fade, its yes/no box (answers its asker and closes, so a question never
	/// blocks the next), and the prefabs the code loads by path and from a bundle.
	/// </summary>
	[Fact]
	public void TheLobbysSharedPartsServeItsWindows()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			Assert.NotNull(BlackScene.instance);
			Answer _asker = new GameObject("Asker").AddComponent<Answer>();
			FindObjectManager.instance.SetMessageBox(new MessageBoxData("?", _asker.gameObject, MsgBoxType.MSG_YESNO));
			GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
			Assert.True(_box.activeSelf);

			_box.GetComponent<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => !_box.activeSelf, 5f);
			Assert.Equal(new[] { "OnMsgOk" }, _asker._messages);

			GameObject _currency = FindObjectManager.instance.ObjectResourcesLoad("Prefabs/GlobalGUI/Button - Currency", _asker.gameObject);
			Assert.NotNull(_currency.GetComponent<MyInfoCurrency>());
			GameObject _focus = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, "Focus");
			Assert.StartsWith("Focus", _focus.name);
		}
	}
	/// <summary>
	/// The lobby's own info: the player's level and ID, its tap's tooltip (the level's costs and the exp to go), and the day's
	/// main mission's count on the mission button.
	/// </summary>
	[Fact]
	public void TheLobbyShowsThePlayersInfoAndTheDaysMissionCount()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			MyInfoUserData _myInfo = LobbyStart.Find<MyInfoUserData>();
			LobbyStart.RunUntil(() => _myInfo._labelUserID.text != string.Empty);
			Assert.Equal("local", _myInfo._labelUserID.text);
			Assert.Equal("1", _myInfo._labelUserLevel.text);
			Assert.Equal("Guild", _myInfo._labelGuild.text);
			_myInfo.SendMessage("OnClick");
			MyInfoTooltip _tooltip = _myInfo.GetComponentInChildren<MyInfoTooltip>();
			Assert.Equal("Lv.1", _tooltip._labelTitle.text);
			Assert.Equal(new[] { "Deck cost", "Next level's deck cost", "EXP to the next level" }, System.Array.ConvertAll(_tooltip._labelValueName, _label => _label.text));
			Assert.Equal(new[] { "25", "30", "100" }, System.Array.ConvertAll(_tooltip._labelValueNumber, _label => _label.text));
			Assert.Equal("1/1", LobbyStart.Find<MissionMainButtonCount>()._labelmissionCount.text);
		}
	}

	/// <summary>A new player's newbie tip opens the guide on its tab; the tabs and the rows' taps select the topics.</summary>
	[Fact]
	public void NewbieTipOpensTheGuideOnItsTabWhoseTabsAndRowsSelectTopics()
	{
		using (Program.Session _session = LobbyStart.Start("campaignNew"))
		{
			LobbyStart.Find<GuideNewbieHoneyTipButton>().SendMessage("OnClick");
			GuideWindow _guide = LobbyStart.Find<GuideWindow>();
			LobbyStart.RunUntil(() => _guide._labelTitle.text == "Hero power");
			Assert.Equal(new[] { "Adventure", "Getting stronger" }, System.Array.ConvertAll(_guide._tabButtonList, _tab => _tab.GetComponent<TabButton>()._labelTitle.text));
			Assert.Equal("Level up, evolve and awaken your heroes to raise their power.", _guide._labelInfo.text);
			_guide._objectNextGuideButton.SendMessage("OnClick");
			Assert.Equal("Runes", _guide._labelTitle.text);
			Assert.Equal(Color.white, _guide._objectNextGuideButton.GetComponent<UILabel>().gradientTop);
			_guide._objectPrevGuideButton.SendMessage("OnClick");
			Assert.Equal("Hero power", _guide._labelTitle.text);

			// The adventure tab lists its two topics; the second row's tap selects it, the last (no next).
			_guide._tabButtonList[0].SendMessage("OnClick");
			LobbyStart.RunUntil(() => _guide._labelTitle.text == "Campaign");
			GuideListGridItem[] _rows = _guide._objectGrid.GetComponentsInChildren<GuideListGridItem>();
			Assert.Equal(new[] { "Campaign", "Duels" }, System.Array.ConvertAll(_rows, _row => _row._labelTitle.text));
			_rows[1].OnClickButton();
			Assert.Equal("Duels", _guide._labelTitle.text);
			Assert.Equal("Duel other players' decks to climb the tiers.", _guide._labelInfo.text);
			Assert.Equal(Color.gray, _guide._objectNextGuideButton.GetComponent<UILabel>().gradientTop);
			_guide.GetComponent<ModalWindow>().OnClose();
			Assert.False(_guide.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// The lobby's quest button (the day's attendance already checked; its quest done) opens the main quest guide on that
	/// quest, its reward button shown; its season button shows season 2's quest and back; its list's rows show season 1's quests,
	/// and a row's tap shows its quest. Its reward is claimed (missionReward of its inventory entry) and shown on a card; the
	/// card's close brings the next quest, which the reward made possible, whose shortcut opens the devil castle and closes the
	/// guide.
	/// </summary>
	[Fact]
	public void MainQuestGuideShowsTheQuestDoneAndPaysItsReward()
	{
		using (Program.Session _session = LobbyStart.Start("attendanceChecked"))
		{
			MainQuestGuideWindow _guide = MainQuestHelper.instance._objectMainQuestWindow.GetComponent<MainQuestGuideWindow>();
			MainQuestMenuButton _button = LobbyStart.Find<MainQuestMenuButton>();
			LobbyStart.RunUntil(() => _button._objectClear.activeSelf, 30f);
			// The entry's own pop-up (polled each second while the quest alarm is on) may have shown the guide; once its screen has
			// faded back in, the player closes it, so that the button's tap is what opens it.
			float _entered = Time.realtimeSinceStartup;
			LobbyStart.RunUntil(() => Time.realtimeSinceStartup - _entered > 2.5f && BlackScene.instance.GetCurrentState() != BlackSceneState.BSS_FADE_IN_ING);
			if (_guide.gameObject.activeSelf)
			{
				_guide.OnClickClose();
			}
			LobbyStart.RunUntil(() => !_guide.gameObject.activeSelf && BlackScene.instance.GetCurrentState() != BlackSceneState.BSS_FADE_OUT_ING);
			_button.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _guide.gameObject.activeSelf && BlackScene.instance.GetCurrentState() == BlackSceneState.BSS_FADE_OUT, 30f);
			Assert.True(_guide._objectGetRewardButton.activeSelf);
			Assert.Equal("Welcome to the lobby", _guide._labelQuestText.text);
			Assert.Equal("Guide: Well done! Take your reward.", _guide._labelTitleNpcName.text + ": " + _guide._labelNpcDescription.text);
			// The season button offers season 2 (open) by its title, with its quests' count; its tap shows season 2's quest, in progress, and the
			// button then offers season 1, whose tap brings the quest done back.
			MainQuestSeasonChangeButton _season = _guide._objectSeasonButton.GetComponent<MainQuestSeasonChangeButton>();
			Assert.Equal("The Ashen Road 0/1", LobbyStart.Text(_season._objectSeasonTitle).Trim() + " " + LobbyStart.Text(_season._objectQuestCount));
			LobbyStart.TapWhenOn(_season.gameObject);
			LobbyStart.RunUntil(() => _guide._labelQuestText.text == "Clear season 2's first stage");
			Assert.Equal("Guide: Season 2 is open. Win its first stage.", _guide._labelTitleNpcName.text + ": " + _guide._labelNpcDescription.text);
			Assert.False(_guide._objectGetRewardButton.activeSelf);
			Assert.Equal("The Border War 1/2", LobbyStart.Text(_season._objectSeasonTitle).Trim() + " " + LobbyStart.Text(_season._objectQuestCount));
			LobbyStart.TapWhenOn(_season.gameObject);
			LobbyStart.RunUntil(() => _guide._labelQuestText.text == "Welcome to the lobby" && BlackScene.instance.GetCurrentState() == BlackSceneState.BSS_FADE_OUT);
			Assert.True(_guide._objectGetRewardButton.activeSelf);
			// Its list shows season 1's two quests, a row each along the list (its number and reward), and hides the rows past
			// them; row 2's tap shows quest 2, not yet started, and row 1's brings quest 1 back.
			QuestGridItem[] _rows = _guide._objectGridList.GetComponentsInChildren<QuestGridItem>(true).Where(_row => _row.gameObject.activeSelf)
				.OrderBy(_row => _row.transform.localPosition.x).ToArray();
			Assert.Equal(new[] { "1 1,000", "2 50" }, _rows.Select(_row => _row._labelNumber.text + " " + LobbyStart.Text(_row.GetComponentInChildren<CurrencyIcon>()._objectCount)));
			_rows[1].OnClickItem();
			Assert.Equal("Clear the devil castle three times", _guide._labelQuestText.text);
			Assert.False(_guide._objectGetRewardButton.activeSelf);
			_rows[0].OnClickItem();
			Assert.True(_guide._objectGetRewardButton.activeSelf);

			long _gold = UserDataManager.UserData.GetGold();
			_guide.OnClickGetRewardButton();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<CurrencyViewer>() != null);
			Assert.Contains("\"inven_index\":\"4\"", Assert.Single(_session.Requests("missionReward")));
			Assert.Equal("1,000", LobbyStart.Find<CurrencyViewer>()._labelCount.text);
			Assert.Equal(_gold + 1000, UserDataManager.UserData.GetGold());
			// The card takes taps after half a second of the host's clock (its frames), not of the wall clock.
			float _shown = Time.realtimeSinceStartup;
			LobbyStart.RunUntil(() => Time.realtimeSinceStartup - _shown > 0.6f);
			_guide.OnClickCloseResult();
			Assert.Equal(MissionInvenState.MIS_GOTREWARD, MissionManager.GetMissionBasicByCode(1).GetMissionInvenState());
			LobbyStart.RunUntil(() => _guide._labelQuestText.text == "Clear the devil castle three times");
			Assert.True(_guide._objectShortcutButton.activeSelf);
			Assert.False(_guide._objectCardParent.activeSelf);

			_guide.OnClickShortcutButton();
			GameObject _castle = LobbyStart.Find<UIMoveController>()._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_DEVIL_CASTLE];
			LobbyStart.RunUntil(() => _castle.activeInHierarchy && !_guide.gameObject.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// Each lobby entry shows the speech balloon: the guide (its NPC and name) with the last stage's story text, the player's
	/// name in it; its campaign button quick-starts the last stage (the campaign opens on it, its battle button shown).
	/// </summary>
	[Fact]
	public void SpeechBalloonShowsOnEntryAndQuickStartsTheLastStage()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbySpeechBalloon _balloon = null;
			LobbyStart.RunUntil(() => (_balloon = Object.FindObjectOfType<LobbySpeechBalloon>()) != null);
			Assert.Equal("Goblins hold the road ahead. Clear them out!", _balloon._contentLabel.text);
			Assert.Equal("Guide", _balloon._curLabelNpcName.text);
			Assert.StartsWith("npc1_6", LobbyStart.Find<LobbyNpcController>().transform.GetChild(0).name);
			Assert.True(_balloon._campaignButton.activeSelf);
			_balloon._campaignButton.SendMessage("OnClick");
			CampaignContain _contain = null;
			LobbyStart.RunUntil(() => (_contain = Object.FindObjectOfType<CampaignContain>()) != null && _contain._objectBattleButton.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The balloon's NPC button opens the NPC change window, which lists the campaign's guide and the player's characters
	/// with an NPC; the Mage picked and confirmed shows in the lobby (its NPC, name and line) and is kept in the prefs.
	/// </summary>
	[Fact]
	public void SpeechBalloonsNpcIsChangedInItsWindow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbySpeechBalloon _balloon = null;
			LobbyStart.RunUntil(() => (_balloon = Object.FindObjectOfType<LobbySpeechBalloon>()) != null);
			_balloon._objectillerButton.SendMessage("OnClick");
			IllustrationChange _window = LobbyStart.Find<IllustrationChange>();
			Assert.Equal("Choose who greets you in the lobby.", LobbyStart.Text(_window._objectInfo));
			IllustrationCharGridItem[] _cells = null;
			LobbyStart.RunUntil(() => (_cells = _window.GetComponentsInChildren<IllustrationCharGridItem>()).Length > 0);
			// The guide first, then by group: the knights of groups 109 and 101 beside the Mage (103).
			Assert.Equal(new[] { "Guide", "Knight", "Mage", "Knight" }, _cells.Select(_cell => _cell._labelCharName.text));
			Assert.True(_cells[0]._objectSelect.activeSelf);
			_cells[2].OnClickSelect();
			Assert.True(_cells[2]._objectSelect.activeSelf);
			Assert.False(_cells[0]._objectSelect.activeSelf);
			_window.transform.Find("OkButton").SendMessage("OnClick");
			Assert.False(_window.gameObject.activeSelf);
			Assert.Equal("Mage", _balloon._curLabelNpcName.text);
			Assert.Equal("The stars say the day is ours.", _balloon._contentLabel.text);
			LobbyStart.RunUntil(() => LobbyStart.Find<LobbyNpcController>().transform.GetChild(0).name.StartsWith("npc103_1"));
			Assert.Equal(1031, PlayerPrefs.GetInt("_MainIllustCharCode" + UserDataManager.UserData.GetUserIndex()));
			// The balloon's voice button steps through the Mage's lines.
			Assert.Equal(new[] { "voice103_1", "voice103_2" }, Enumerable.Range(0, 2).Select(_tap => { _balloon._objectVoiceButton.SendMessage("OnClick"); return SoundManager.instance.GetCurrentAudioClipName(SoundType.ST_VOICE); }));
			Assert.Empty(EngineHost.exceptions);
		}
	}
}
