/*
 * Routes the UI to one of many target windows or battle starters, as requested by a
 * UIMoveControllerBasic. SelectTarget stores the request. If the target needs lobby objects and
 * another level is loaded, it asks for a return to the lobby level. Otherwise it runs IsMoveAble,
 * whose per-type checks refuse the move with a message box when campaign progress or a mode's open
 * state forbids it. An allowed move runs OnFadeIn, then OnFadeComplete, which hides the other
 * windows, closes or notifies the caller in a coroutine and, a frame later, opens the target in
 * ActiveObject. Every step rereads the one stored request, so it must stay unchanged until
 * ActiveObject has run.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutines here are started and stopped by string name, which only finds IEnumerator methods on
/// this same MonoBehaviour, so DisableCallObject and WebViewTutorialAfterActiveProcess must keep
/// their names and stay on this class.
/// </summary>
public class UIMoveController : MonoBehaviour
{
	/// <summary>
	/// Receives StageBattleReady through SendMessage for season 1 and season 2 campaign battles;
	/// with the default SendMessage options Unity logs an error when no component on it has that
	/// method.
	/// </summary>
	public GameObject _objectCampaignStageStarter;

	/// <summary>
	/// Receives SetSpecialModeBattleReady from SetSpecialModeBattleStarter once a special mode
	/// battle passes its campaign stage limit.
	/// </summary>
	public GameObject _objectSpecialModeBattleStarter;

	/// <summary>
	/// Activated and sent SetUpTutorial when a request carries a nonzero _tutorialCode;
	/// WebViewTutorialAfterActiveProcess also polls its activeInHierarchy and waits while it stays
	/// active.
	/// </summary>
	public GameObject _newbieTutoManager;

	/// <summary>
	/// Campaign map shared by both campaign seasons: DisableAll hides it when an already open
	/// campaign lobby is requested for the other season, and ActiveObject shows it again when it
	/// reuses an open lobby window.
	/// </summary>
	public GameObject _objectCampaignMap;

	/// <summary>
	/// The pending request. SelectTarget sets it and every later step, including coroutine steps on
	/// later frames, reads its window type and _windowSubIndex, so a new SelectTarget call replaces
	/// the request of any move still in progress.
	/// </summary>
	private UIMoveControllerBasic _uiMoveControllerBasic;

	/// <summary>
	/// Window slots. OnFadeIn, DisableAll and the guild case of ActiveObject index it by the
	/// request's numeric window type, while ActiveObject opens most windows by fixed slot numbers
	/// such as 0, 1, 44 or 48, so a slot's position must fit both uses. Slots may be null;
	/// DisableAll skips them. As a public serialized field, its contents come from the component's
	/// saved data rather than from this initializer.
	/// </summary>
	public GameObject[] _targetWindowList = new GameObject[49];

	/// <summary>
	/// Entry point of a move. A null request or a missing AppMonitor ends the call silently, after
	/// the request is stored and LobbyDefaultWindow is reset.
	/// </summary>
	private void SelectTarget(UIMoveControllerBasic _basic)
	{
		this._uiMoveControllerBasic = _basic;
		// Clears the request LobbyDefaultWindow holds; OnMsgOk stores one there before loading the
		// lobby level, so this reset runs on every new move.
		LobbyDefaultWindow.InitUiMoveControllerBasic();
		if (this._uiMoveControllerBasic == null)
		{
			return;
		}
		if (AppMonitor.instance == null)
		{
			return;
		}
		// Targets that IsLobbyObject marks as lobby objects open only in the lobby level; from any
		// other level the player gets a yes/no box instead. The box is given this GameObject,
		// which holds OnMsgOk and OnMsgX. In the lobby level, or for a non-lobby target,
		// IsMoveAble decides whether the fade starts.
		if (AppMonitor.instance.GetCurrentLevel() != (int)LevelType.LT_LOBBY && this.IsLobbyObject())
		{
			string localText = LocalTextData.GetLocalText(1306);
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(localText, base.gameObject, MsgBoxType.MSG_YESNO, 0f, 2175, 1693));
			}
		}
		else if (this.IsMoveAble())
		{
			this.OnFadeIn();
		}
	}

	/// <summary>
	/// Returns whether the stored request may proceed, showing the reason in a message box when it
	/// may not. Most progress checks compare UserCampaignManager.GetStageNumber(0, 0) with a limit
	/// using &lt;=, so only a larger value passes: with a limit of 20, a value of 20 is refused and
	/// 21 passes. Cases ending in break reach the final return true, and so does any type without a
	/// case.
	/// </summary>
	private bool IsMoveAble()
	{
		GameUtil.Log("Target : " + (UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType() + "WindowSubIndex " + this._uiMoveControllerBasic._windowSubIndex);
		switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
		{
		// These types have no precondition and pass at once.
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
		case UIMoveTargetWindowsType.UTWT_DICTIONARY:
		case UIMoveTargetWindowsType.UTWT_RANKING:
		case UIMoveTargetWindowsType.UTWT_TUTORIAL:
		case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
		case UIMoveTargetWindowsType.UTWT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_BAG:
		case UIMoveTargetWindowsType.UTWT_GUIDE:
		case UIMoveTargetWindowsType.UTWT_CHAR_REVIEW:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_LOBBY_WEBVIEW_EVENT_BUTTON:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_STORYBOOK_WINDOW:
			return true;
		// Season 2 campaign lobby: the data at season index 1 must report an open season, and the
		// progress in the season named by GetCheckSeasonType, at level 0, must exceed
		// GetStageLimit.
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
		{
			int season = 1;
			CampaignModeSeasonData campaignModeSeasonData = CampaignModeData.Data(season);
			if (campaignModeSeasonData.GetOpenSeason() == 0)
			{
				string seasonClosedText = LocalTextData.GetLocalText(6895);
				// The closed-season text gets its @ replaced by this season's local name.
				seasonClosedText = seasonClosedText.Replace("@", campaignModeSeasonData.GetSeasonLocalText());
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(seasonClosedText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			int checkSeasonType = campaignModeSeasonData.GetCheckSeasonType();
			int checkLevel = 0;
			// When progress has not passed the limit, the notice names the limit stage as label
			// plus chapter-stage. For a limit stage that is the 5th stage of chapter 3, with label
			// text L, the stage text becomes "[L] 3-5". If the limit stage has no battle data, the
			// move is still refused but without a message.
			if (UserCampaignManager.GetStageNumber(checkSeasonType, checkLevel) <= campaignModeSeasonData.GetStageLimit())
			{
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(checkSeasonType).GetCampaignBattleBasicByNumber(campaignModeSeasonData.GetStageLimit(), false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(checkSeasonType).GetChapterStageNumberByNumber(campaignModeSeasonData.GetStageLimit());
					string noticeText = LocalTextData.GetLocalText(1467);
					string levelLabel = string.Empty;
					if (checkLevel == 0)
					{
						levelLabel = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
					}
					else
					{
						levelLabel = string.Format("[{0}]", LocalTextData.GetLocalText(1192));
					}
					string limitStageText = string.Format("{2} {0}-{1}", chapterIndex, chapterStageNumberByNumber, levelLabel);
					// In text 1467, $ takes the checked season's name and @ takes the labelled
					// stage text.
					noticeText = noticeText.Replace("$", CampaignModeData.Data(checkSeasonType).GetSeasonLocalText());
					noticeText = noticeText.Replace("@", limitStageText);
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				return false;
			}
			break;
		}
		// Season 1 battle: _windowSubIndex packs stage and difficulty as stage * 10 + level, so
		// 153 means stage 15 at level 3. The requested stage must not be beyond the progress at
		// that level: if GetStageNumber(0, 3) returns 14, stage 15 is refused.
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
		{
			int stageNumber = this._uiMoveControllerBasic._windowSubIndex / 10;
			int stageLevel = this._uiMoveControllerBasic._windowSubIndex % 10;
			GameUtil.Log("UserCampaignManager.GetStageNumber( _value ) : " + UserCampaignManager.GetStageNumber(0, stageLevel) + " _basicNum " + stageNumber + " value : " + stageLevel);
			if (UserCampaignManager.GetStageNumber(0, stageLevel) < stageNumber)
			{
				if (FindObjectManager.instance)
				{
					// A refused stage above the season's battle count gets text 2799; any other
					// refused stage gets text 1194.
					if (stageNumber > CampaignModeData.Data(0).GetBattleListCount())
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					else
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1194), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				return false;
			}
			// An allowed stage is still refused, with no message from here, when
			// InventoryMaxCheckManager reports that the inventory does not allow a battle start.
			// The test is skipped when that manager does not exist.
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven())
			{
				return false;
			}
			break;
		}
		// Season 2 battle combines two earlier checks: first the open-season and stage-limit test
		// of the season 2 lobby, then the packed stage and level test of the season 1 battle,
		// applied to season index 1.
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
		{
			int season = 1;
			CampaignModeSeasonData campaignModeSeasonData = CampaignModeData.Data(season);
			if (campaignModeSeasonData.GetOpenSeason() == 0)
			{
				string seasonClosedText = LocalTextData.GetLocalText(6895);
				seasonClosedText = seasonClosedText.Replace("@", CampaignModeData.Data(season).GetSeasonLocalText());
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(seasonClosedText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			int checkLevel = 0;
			if (UserCampaignManager.GetStageNumber(campaignModeSeasonData.GetCheckSeasonType(), checkLevel) <= campaignModeSeasonData.GetStageLimit())
			{
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(campaignModeSeasonData.GetCheckSeasonType()).GetCampaignBattleBasicByNumber(campaignModeSeasonData.GetStageLimit(), false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(campaignModeSeasonData.GetCheckSeasonType()).GetChapterStageNumberByNumber(campaignModeSeasonData.GetStageLimit());
					string noticeText = LocalTextData.GetLocalText(1467);
					string levelLabel = string.Empty;
					if (checkLevel == 0)
					{
						levelLabel = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
					}
					else
					{
						levelLabel = string.Format("[{0}]", LocalTextData.GetLocalText(1192));
					}
					string limitStageText = string.Format("{2} {0}-{1}", chapterIndex, chapterStageNumberByNumber, levelLabel);
					noticeText = noticeText.Replace("$", CampaignModeData.Data(campaignModeSeasonData.GetCheckSeasonType()).GetSeasonLocalText());
					noticeText = noticeText.Replace("@", limitStageText);
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				return false;
			}
			// Same decoding as season 1: 42 would mean stage 4 at level 2.
			int stageNumber = this._uiMoveControllerBasic._windowSubIndex / 10;
			int stageLevel = this._uiMoveControllerBasic._windowSubIndex % 10;
			GameUtil.Log("UserCampaignManager.GetStageNumber( _value ) : " + UserCampaignManager.GetStageNumber(season, stageLevel) + " _basicNum " + stageNumber + " value : " + stageLevel);
			if (UserCampaignManager.GetStageNumber(season, stageLevel) < stageNumber)
			{
				if (FindObjectManager.instance)
				{
					// Here the battle count comes from the season 2 data, while the season 1 case
					// reads CampaignModeData.Data(0).
					if (stageNumber > campaignModeSeasonData.GetBattleListCount())
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					else
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1194), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				return false;
			}
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven())
			{
				return false;
			}
			break;
		}
		// Arena needs progress beyond the arena limit stage and is refused while
		// ArenaTournamentManager reports ATOS_OPEN_WEEK; the arena tournament case near the end of
		// this switch requires exactly that state.
		case UIMoveTargetWindowsType.UTWT_ARENA:
			if (UserCampaignManager.GetStageNumber(0, 0) <= ArenaBattleInfoData.Info.GetArenaLimitCampaignStage())
			{
				// SetMsgBox appends the limit stage as chapter-stage of season 0 to the given
				// text.
				this.SetMsgBox(21010, ArenaBattleInfoData.Info.GetArenaLimitCampaignStage(), 0);
				return false;
			}
			if (ArenaTournamentManager.GetOpenState() == ArenaTournamentOpenState.ATOS_OPEN_WEEK)
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(479), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			break;
		// Duel needs progress beyond the duel limit stage from DuelModeData.
		case UIMoveTargetWindowsType.UTWT_DUEL_MAIN:
			if (UserCampaignManager.GetStageNumber(0, 0) <= DuelModeData.GetData()._duelPlayLimitCampaignStage)
			{
				this.SetMsgBox(2341, DuelModeData.GetData()._duelPlayLimitCampaignStage, 0);
				return false;
			}
			break;
		// Sub-indexes 0 and 1 each choose their own text code; any other value keeps the base code
		// 21000.
		case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage)
			{
				int localCode = 21000;
				if (this._uiMoveControllerBasic._windowSubIndex == 0)
				{
					localCode = 21001;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 1)
				{
					localCode = 21002;
				}
				this.SetMsgBox(localCode, UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage, 0);
				return false;
			}
			break;
		// Mail, friend, mission, character shop, normal shop and combination all share
		// _shopLimitCampaignStage as their progress limit.
		case UIMoveTargetWindowsType.UTWT_MAILWINDOW:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				// Sub-indexes 0 to 3 select codes 21131 to 21134; other values keep 21130.
				int localCode = 21130;
				if (this._uiMoveControllerBasic._windowSubIndex == 0)
				{
					localCode = 21131;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 1)
				{
					localCode = 21132;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 2)
				{
					localCode = 21133;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 3)
				{
					localCode = 21134;
				}
				this.SetMsgBox(localCode, UIBanData.GetUiBanBaicList()._shopLimitCampaignStage, 0);
				return false;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_FRIEND:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				// Sub-indexes 0 to 3 select codes 21211 to 21214; other values keep 21210.
				int localCode = 21210;
				if (this._uiMoveControllerBasic._windowSubIndex == 0)
				{
					localCode = 21211;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 1)
				{
					localCode = 21212;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 2)
				{
					localCode = 21213;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 3)
				{
					localCode = 21214;
				}
				this.SetMsgBox(localCode, UIBanData.GetUiBanBaicList()._shopLimitCampaignStage, 0);
				return false;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_MISSION:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				// Sub-indexes 0 and 1 select 21021 and 21022; other values keep 21020.
				int localCode = 21020;
				if (this._uiMoveControllerBasic._windowSubIndex == 0)
				{
					localCode = 21021;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 1)
				{
					localCode = 21022;
				}
				this.SetMsgBox(localCode, UIBanData.GetUiBanBaicList()._shopLimitCampaignStage, 0);
				return false;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				this.SetMsgBox(21150, UIBanData.GetUiBanBaicList()._shopLimitCampaignStage, 0);
				return false;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				// Sub-indexes 0 to 4 select codes 21081 to 21085; other values keep 21080.
				int localCode = 21080;
				if (this._uiMoveControllerBasic._windowSubIndex == 0)
				{
					localCode = 21081;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 1)
				{
					localCode = 21082;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 2)
				{
					localCode = 21083;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 3)
				{
					localCode = 21084;
				}
				else if (this._uiMoveControllerBasic._windowSubIndex == 4)
				{
					localCode = 21085;
				}
				this.SetMsgBox(localCode, UIBanData.GetUiBanBaicList()._shopLimitCampaignStage, 0);
				return false;
			}
			break;
		// Costume shop is refused without a message whenever CostumeData reports the shop closed,
		// regardless of progress.
		case UIMoveTargetWindowsType.UTWT_COSTUME_SHOP:
			if (CostumeData.GetCostumeShopOpen() == 0)
			{
				return false;
			}
			break;
		// Guild uses its own creation limit stage rather than the shared shop limit.
		case UIMoveTargetWindowsType.UTWT_GUILD:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage)
			{
				this.SetMsgBox(21060, UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage, 0);
				return false;
			}
			break;
		// Territory uses TerritorialData's open stage; only sub-index 0 changes the text code.
		case UIMoveTargetWindowsType.UTWT_TERRITORY:
			if (UserCampaignManager.GetStageNumber(0, 0) <= TerritorialData.GetOpenCampaignStageNum())
			{
				int localCode = 21040;
				if (this._uiMoveControllerBasic._windowSubIndex == 0)
				{
					localCode = 21041;
				}
				this.SetMsgBox(localCode, TerritorialData.GetOpenCampaignStageNum(), 0);
				return false;
			}
			break;
		// Escort needs progress beyond the escort limit stage.
		case UIMoveTargetWindowsType.UTWT_ESCORT:
			if (UserCampaignManager.GetStageNumber(0, 0) <= EscortBattleInfoData.Info._escortPlayLimitCampaignStage)
			{
				this.SetMsgBox(21050, EscortBattleInfoData.Info._escortPlayLimitCampaignStage, 0);
				return false;
			}
			break;
		// Each special mode lobby is refused while BackgroundBattleManager holds repeat data for
		// the matching mode number (10 for rune, 9 for growth, 11 for event). After that, progress
		// must exceed the mode's minimum stage.
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
			if (BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode(10) != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1787), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return false;
			}
			if (UserCampaignManager.GetStageNumber(0, 0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_RUNE))
			{
				int localCode = 21090;
				SpecialModeBattleBasicList specialModeBasicListByType = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeType.SMT_RUNE);
				// The refusal names the requested tab when _windowSubIndex is below the number of
				// tab title codes; a larger index falls back to the mode's base text code.
				if (this._uiMoveControllerBasic._windowSubIndex < specialModeBasicListByType._tabTitleListCode.Count)
				{
					localCode = specialModeBasicListByType._tabTitleListCode[this._uiMoveControllerBasic._windowSubIndex];
				}
				this.SetMsgBox(localCode, SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_RUNE), 0);
				return false;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
			if (BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode(9) != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1787), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return false;
			}
			if (UserCampaignManager.GetStageNumber(0, 0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_GROWTH))
			{
				int localCode = 21100;
				SpecialModeBattleBasicList specialModeBasicListByType = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeType.SMT_GROWTH);
				if (this._uiMoveControllerBasic._windowSubIndex < specialModeBasicListByType._tabTitleListCode.Count)
				{
					localCode = specialModeBasicListByType._tabTitleListCode[this._uiMoveControllerBasic._windowSubIndex];
				}
				this.SetMsgBox(localCode, SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_GROWTH), 0);
				return false;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
			if (BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode(11) != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1787), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return false;
			}
			if (UserCampaignManager.GetStageNumber(0, 0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_EVENT))
			{
				int localCode = 21110;
				SpecialModeBattleBasicList specialModeBasicListByType = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeType.SMT_EVENT);
				if (this._uiMoveControllerBasic._windowSubIndex < specialModeBasicListByType._tabTitleListCode.Count)
				{
					localCode = specialModeBasicListByType._tabTitleListCode[this._uiMoveControllerBasic._windowSubIndex];
				}
				this.SetMsgBox(localCode, SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_EVENT), 0);
				return false;
			}
			break;
		// Special mode battles first pass the same background-battle test as the lobbies. The
		// sub-index then selects the battle by type and index, and an unknown battle is refused
		// without a message.
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
			if (BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode(10) != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1787), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return false;
			}
			{
				SpecialModeBattleBasic battleBasicByTypeAndIndex = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_RUNE, this._uiMoveControllerBasic._windowSubIndex);
				if (battleBasicByTypeAndIndex == null)
				{
					return false;
				}
				// The notice joins text 21170, the tab title and the stage name, then text 30000
				// and the limit text, whose $ becomes the season 0 name and @ the chapter-stage of
				// the battle's own campaign limit.
				if (UserCampaignManager.GetStageNumber(0, 0) <= battleBasicByTypeAndIndex._campaignStageLimit)
				{
					string noticeText = LocalTextData.GetLocalText(21170);
					int localCode = 21090;
					SpecialModeBattleBasicList specialModeBasicListByType = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeType.SMT_RUNE);
					if (this._uiMoveControllerBasic._windowSubIndex < specialModeBasicListByType._tabTitleListCode.Count)
					{
						localCode = specialModeBasicListByType._tabTitleListCode[this._uiMoveControllerBasic._windowSubIndex];
					}
					CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(battleBasicByTypeAndIndex._campaignStageLimit, false);
					if (campaignBattleBasicByNumber != null)
					{
						int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
						int chapterStageNumberByNumber = CampaignModeData.Data(0).GetChapterStageNumberByNumber(battleBasicByTypeAndIndex._campaignStageLimit);
						noticeText = noticeText + " " + LocalTextData.GetLocalText(localCode) + " " + battleBasicByTypeAndIndex._stageName;
						string limitText = LocalTextData.GetLocalText(1495);
						string limitStageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
						limitText = limitText.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
						limitText = limitText.Replace("@", limitStageText);
						if (FindObjectManager.instance)
						{
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText + LocalTextData.GetLocalText(30000) + " " + limitText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						}
					}
					else if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					return false;
				}
				// As with campaign battles, a full inventory blocks the start.
				if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven())
				{
					return false;
				}
				break;
			}
		// Growth battle follows the same steps as the rune battle, with mode number 9 and base
		// text 21100.
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
		{
			if (BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode(9) != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1787), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return false;
			}
			SpecialModeBattleBasic battleBasicByTypeAndIndex = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_GROWTH, this._uiMoveControllerBasic._windowSubIndex);
			if (battleBasicByTypeAndIndex == null)
			{
				return false;
			}
			if (UserCampaignManager.GetStageNumber(0, 0) <= battleBasicByTypeAndIndex._campaignStageLimit)
			{
				string noticeText = LocalTextData.GetLocalText(21170);
				int localCode = 21100;
				SpecialModeBattleBasicList specialModeBasicListByType = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeType.SMT_GROWTH);
				if (this._uiMoveControllerBasic._windowSubIndex < specialModeBasicListByType._tabTitleListCode.Count)
				{
					localCode = specialModeBasicListByType._tabTitleListCode[this._uiMoveControllerBasic._windowSubIndex];
				}
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(battleBasicByTypeAndIndex._campaignStageLimit, false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(0).GetChapterStageNumberByNumber(battleBasicByTypeAndIndex._campaignStageLimit);
					noticeText = noticeText + " " + LocalTextData.GetLocalText(localCode) + " " + battleBasicByTypeAndIndex._stageName;
					string limitText = LocalTextData.GetLocalText(1495);
					string limitStageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
					limitText = limitText.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
					limitText = limitText.Replace("@", limitStageText);
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText + LocalTextData.GetLocalText(30000) + " " + limitText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				else if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven())
			{
				return false;
			}
			break;
		}
		// Event battle follows the same steps, with mode number 11 and base text 21110.
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
		{
			if (BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode(11) != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1787), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return false;
			}
			SpecialModeBattleBasic battleBasicByTypeAndIndex = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_EVENT, this._uiMoveControllerBasic._windowSubIndex);
			if (battleBasicByTypeAndIndex == null)
			{
				return false;
			}
			if (UserCampaignManager.GetStageNumber(0, 0) <= battleBasicByTypeAndIndex._campaignStageLimit)
			{
				string noticeText = LocalTextData.GetLocalText(21170);
				int localCode = 21110;
				SpecialModeBattleBasicList specialModeBasicListByType = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeType.SMT_EVENT);
				if (this._uiMoveControllerBasic._windowSubIndex < specialModeBasicListByType._tabTitleListCode.Count)
				{
					localCode = specialModeBasicListByType._tabTitleListCode[this._uiMoveControllerBasic._windowSubIndex];
				}
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(battleBasicByTypeAndIndex._campaignStageLimit, false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(0).GetChapterStageNumberByNumber(battleBasicByTypeAndIndex._campaignStageLimit);
					noticeText = noticeText + " " + LocalTextData.GetLocalText(localCode) + " " + battleBasicByTypeAndIndex._stageName;
					string limitText = LocalTextData.GetLocalText(1495);
					string limitStageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
					limitText = limitText.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
					limitText = limitText.Replace("@", limitStageText);
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText + LocalTextData.GetLocalText(30000) + " " + limitText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				else if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven())
			{
				return false;
			}
			break;
		}
		// Combination uses the shared shop limit with text 1652.
		case UIMoveTargetWindowsType.UTWT_COMBINATION:
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				this.SetMsgBox(1652, UIBanData.GetUiBanBaicList()._shopLimitCampaignStage, 0);
				return false;
			}
			break;
		// Character card: _windowSubIndex holds a character code here, not an index. An unknown
		// code shows a plain message containing that code and refuses the move. ActiveObject
		// relies on this check, since it uses the same lookup without testing for null.
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW:
		{
			CharBasic charBasicByCode = CharInfoData.GetCharBasicByCode(this._uiMoveControllerBasic._windowSubIndex);
			if (charBasicByCode == null)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData("not referance CharCode" + this._uiMoveControllerBasic._windowSubIndex, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			break;
		}
		// The card tabs need the leader character from UserData to resolve to an inventory entry;
		// otherwise the move fails without a message.
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_LEVEL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SKILL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_RUNE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_EVOLUTION:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SOULITEM:
		{
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(UserDataManager.UserData.GetLeaderChar());
			if (charInvenByIndex == null)
			{
				return false;
			}
			break;
		}
		// Sub-index 2 of the rune inventory is refused with text 1714. IsLobbyObject also treats
		// this sub-index as not a lobby object, so from another level it reaches this refusal
		// instead of the lobby prompt.
		case UIMoveTargetWindowsType.UTWT_RUNE_INVENTORY:
			if (this._uiMoveControllerBasic._windowSubIndex == 2)
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1714), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			break;
		// Soul item inventory has no precondition.
		case UIMoveTargetWindowsType.UTWT_SOUL_ITEM_INVENTORY:
			break;
		// Written as limit >= progress, this is the same rule as elsewhere: progress must be
		// greater than the limit. Passing stores the sub-index as
		// DevilCastleManager.LastFocusStage before the window opens.
		case UIMoveTargetWindowsType.UTWT_DEVIL_CASTLE:
		{
			int devilCastleLimitCampaignStage = DevilCastleData.GetLimitCampaignStage();
			if (devilCastleLimitCampaignStage >= UserCampaignManager.GetStageNumber(0, 0))
			{
				// A limit stage with no battle data shows text 2799 instead of the chapter-stage
				// notice.
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(devilCastleLimitCampaignStage, false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(0).GetChapterStageNumberByNumber(devilCastleLimitCampaignStage);
					string noticeText = LocalTextData.GetLocalText(1459);
					string limitStageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
					noticeText = noticeText.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
					noticeText = noticeText.Replace("@", limitStageText);
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				else if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			DevilCastleManager.LastFocusStage = this._uiMoveControllerBasic._windowSubIndex;
			break;
		}
		// World boss uses the same limit notice as the devil castle, with text 1459.
		case UIMoveTargetWindowsType.UTWT_WORLD_BOSS:
		{
			int worldBossLimitCampaignStage = WorldBossData.GetLimitCampaignStage();
			if (worldBossLimitCampaignStage >= UserCampaignManager.GetStageNumber(0, 0))
			{
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(worldBossLimitCampaignStage, false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(0).GetChapterStageNumberByNumber(worldBossLimitCampaignStage);
					string noticeText = LocalTextData.GetLocalText(1459);
					string limitStageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
					noticeText = noticeText.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
					noticeText = noticeText.Replace("@", limitStageText);
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				else if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			// The boss also needs WorldBossManager.RemainSeconds above zero.
			if (WorldBossManager.RemainSeconds <= 0)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2786), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			WorldBossBasicList worldBossBasicList = WorldBossData.GetWorldBossBasicList();
			// A null basic list does not block; only an existing list with _openWorldBoss at 0
			// does.
			if (worldBossBasicList != null && worldBossBasicList._openWorldBoss == 0)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1714), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			break;
		}
		// New star duel checks its open flag before its progress limit, so a closed mode always
		// shows text 1714.
		case UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN:
			if (NewStarDuelData.GetData()._openNewStarDuelMode == 0)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1714), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			if (UserCampaignManager.GetStageNumber(0, 0) <= NewStarDuelData.GetData()._newStarDuelPlayLimitCampaignStage)
			{
				this.SetMsgBox(2853, NewStarDuelData.GetData()._newStarDuelPlayLimitCampaignStage, 0);
				return false;
			}
			break;
		// Party raid also checks its open flag first, then shows the chapter-stage notice for its
		// limit stage.
		case UIMoveTargetWindowsType.UTWT_PARTY_RAID:
		{
			if (PartyRaidData.Data._openPartyRaidMode == 0)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1714), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			int partyRaidLimitCampaignStage = PartyRaidData.Data._partyRaidLimitCampaignStage;
			if (partyRaidLimitCampaignStage >= UserCampaignManager.GetStageNumber(0, 0))
			{
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(partyRaidLimitCampaignStage, false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(0).GetChapterStageNumberByNumber(partyRaidLimitCampaignStage);
					string noticeText = LocalTextData.GetLocalText(1459);
					string limitStageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
					noticeText = noticeText.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
					noticeText = noticeText.Replace("@", limitStageText);
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				else if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			break;
		}
		// Arena tournament shares the arena progress limit and text 21010, but requires the
		// ATOS_OPEN_WEEK state that blocks the plain arena.
		case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
			if (UserCampaignManager.GetStageNumber(0, 0) <= ArenaBattleInfoData.Info.GetArenaLimitCampaignStage())
			{
				this.SetMsgBox(21010, ArenaBattleInfoData.Info.GetArenaLimitCampaignStage(), 0);
				return false;
			}
			if (ArenaTournamentManager.GetOpenState() != ArenaTournamentOpenState.ATOS_OPEN_WEEK)
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(480), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			break;
		}
		// Reached by every case that ends with break and by any type without a case.
		return true;
	}

	/// <summary>
	/// Shows text _localCode, then text 30000 and limit text 1495, whose $ becomes the season name
	/// and @ the limit stage as chapter-stage: chapter 2, stage 7 gives "2-7". Every caller here
	/// passes season 0. An unknown limit stage shows text 2799 instead.
	/// </summary>
	private void SetMsgBox(int _localCode, int _limitStage, int _checkSeasonType = 0)
	{
		string localText = LocalTextData.GetLocalText(_localCode);
		CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(_checkSeasonType).GetCampaignBattleBasicByNumber(_limitStage, false);
		if (campaignBattleBasicByNumber != null)
		{
			int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
			int chapterStageNumberByNumber = CampaignModeData.Data(_checkSeasonType).GetChapterStageNumberByNumber(_limitStage);
			// 2147483647 is int.MaxValue; when GetChapterStageNumberByNumber returns it, text 1466
			// replaces the whole message.
			if (chapterStageNumberByNumber == 2147483647)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1466), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
			string limitText = LocalTextData.GetLocalText(1495);
			string limitStageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
			limitText = limitText.Replace("$", CampaignModeData.Data(_checkSeasonType).GetSeasonLocalText());
			limitText = limitText.Replace("@", limitStageText);
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(localText + LocalTextData.GetLocalText(30000) + " " + limitText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	/// <summary>
	/// Starts the transition. Most types fade to black and continue in OnFadeComplete when
	/// BlackScene calls back. A few call OnFadeComplete directly when their window is already
	/// showing, so the open window is updated in place. A type without a case here starts nothing,
	/// although the request stays stored.
	/// </summary>
	private void OnFadeIn()
	{
		switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
		{
		case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_ARENA:
		case UIMoveTargetWindowsType.UTWT_MISSION:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
		case UIMoveTargetWindowsType.UTWT_TERRITORY:
		case UIMoveTargetWindowsType.UTWT_ESCORT:
		case UIMoveTargetWindowsType.UTWT_GUILD:
		case UIMoveTargetWindowsType.UTWT_DICTIONARY:
		case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_RANKING:
		case UIMoveTargetWindowsType.UTWT_MAILWINDOW:
		case UIMoveTargetWindowsType.UTWT_TUTORIAL:
		case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
		case UIMoveTargetWindowsType.UTWT_FRIEND:
		case UIMoveTargetWindowsType.UTWT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_BAG:
		case UIMoveTargetWindowsType.UTWT_GUIDE:
		case UIMoveTargetWindowsType.UTWT_CHAR_REVIEW:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_LEVEL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SKILL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_RUNE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_EVOLUTION:
		case UIMoveTargetWindowsType.UTWT_RUNE_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_LOBBY_WEBVIEW_EVENT_BUTTON:
		case UIMoveTargetWindowsType.UTWT_DEVIL_CASTLE:
		case UIMoveTargetWindowsType.UTWT_WORLD_BOSS:
		case UIMoveTargetWindowsType.UTWT_COSTUME_SHOP:
		case UIMoveTargetWindowsType.UTWT_PARTY_RAID:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SOULITEM:
		case UIMoveTargetWindowsType.UTWT_SOUL_ITEM_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_STORYBOOK_WINDOW:
			BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(this.OnFadeComplete));
			break;
		// Combination is tested against slot 16, not its own slot: when that window is active, no
		// fade runs. DisableAll likewise keeps slot 16 open for window type 24.
		case UIMoveTargetWindowsType.UTWT_COMBINATION:
			if (this._targetWindowList[16].activeSelf)
			{
				this.OnFadeComplete();
			}
			else
			{
				BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(this.OnFadeComplete));
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
		case UIMoveTargetWindowsType.UTWT_DUEL_MAIN:
		case UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN:
			// These types look up their slot by their own type number; an empty slot falls back to
			// the fade.
			if (this._targetWindowList[this._uiMoveControllerBasic.GetTransWindowType()] == null)
			{
				BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(this.OnFadeComplete));
			}
			else if (this._targetWindowList[this._uiMoveControllerBasic.GetTransWindowType()].activeSelf)
			{
				this.OnFadeComplete();
			}
			else
			{
				BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(this.OnFadeComplete));
			}
			break;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
			if (this._targetWindowList[this._uiMoveControllerBasic.GetTransWindowType()] == null)
			{
				BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(this.OnFadeComplete));
			}
			else
			{
				// An already open campaign lobby is reused without a fade only when the last
				// selected season matches it: 0 for season 1, 1 for season 2. An open window for
				// the other season fades like a closed one.
				if (this._targetWindowList[this._uiMoveControllerBasic.GetTransWindowType()].activeSelf)
				{
					int lastSelectModeSeason = UserCampaignManager.GetLastSelectModeSeason();
					UIMoveTargetWindowsType lobbyType = (UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType();
					if ((lobbyType == UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY && lastSelectModeSeason == 0) || (lobbyType == UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY && lastSelectModeSeason == 1))
					{
						this.OnFadeComplete();
						return;
					}
				}
				BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(this.OnFadeComplete));
			}
			break;
		}
	}

	/// <summary>
	/// Returns true for targets that need the lobby level. Battle and review targets return false
	/// and may start from any level. Rune inventory counts as a lobby object except at sub-index 2,
	/// and types without a case count as lobby objects.
	/// </summary>
	private bool IsLobbyObject()
	{
		switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
		{
		case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
		case UIMoveTargetWindowsType.UTWT_ARENA:
		case UIMoveTargetWindowsType.UTWT_MISSION:
		case UIMoveTargetWindowsType.UTWT_TERRITORY:
		case UIMoveTargetWindowsType.UTWT_ESCORT:
		case UIMoveTargetWindowsType.UTWT_GUILD:
		case UIMoveTargetWindowsType.UTWT_DICTIONARY:
		case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_RANKING:
		case UIMoveTargetWindowsType.UTWT_MAILWINDOW:
		case UIMoveTargetWindowsType.UTWT_TUTORIAL:
		case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
		case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
		case UIMoveTargetWindowsType.UTWT_FRIEND:
		case UIMoveTargetWindowsType.UTWT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_BAG:
		case UIMoveTargetWindowsType.UTWT_COMBINATION:
		case UIMoveTargetWindowsType.UTWT_DUEL_MAIN:
		case UIMoveTargetWindowsType.UTWT_GUIDE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_LEVEL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SKILL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_RUNE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_EVOLUTION:
		case UIMoveTargetWindowsType.UTWT_LOBBY_WEBVIEW_EVENT_BUTTON:
		case UIMoveTargetWindowsType.UTWT_DEVIL_CASTLE:
		case UIMoveTargetWindowsType.UTWT_WORLD_BOSS:
		case UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN:
		case UIMoveTargetWindowsType.UTWT_COSTUME_SHOP:
		case UIMoveTargetWindowsType.UTWT_PARTY_RAID:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SOULITEM:
		case UIMoveTargetWindowsType.UTWT_SOUL_ITEM_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
		case UIMoveTargetWindowsType.UTWT_STORYBOOK_WINDOW:
			return true;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
		case UIMoveTargetWindowsType.UTWT_CHAR_REVIEW:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_STAGE_REVIEW:
			return false;
		case UIMoveTargetWindowsType.UTWT_RUNE_INVENTORY:
			if (this._uiMoveControllerBasic._windowSubIndex == 2)
			{
				return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// Runs after the fade-in, or directly from OnFadeIn. Other windows are hidden first; the
	/// coroutine then closes the caller and opens the target on a later frame.
	/// </summary>
	private void OnFadeComplete()
	{
		this.DisableAll();
		this.DisableCallObjectToConroutine(0f);
	}

	/// <summary>
	/// Stopping by name cancels any earlier DisableCallObject still waiting, so a second call
	/// before the first finishes replaces it. This works only because the coroutine is also started
	/// by string name.
	/// </summary>
	private void DisableCallObjectToConroutine(float _waitSec)
	{
		base.StopCoroutine("DisableCallObject");
		base.StartCoroutine("DisableCallObject", _waitSec);
	}

	/// <summary>
	/// Waits _waitSec (0 from OnFadeComplete), then closes the object that issued the request.
	/// </summary>
	private IEnumerator DisableCallObject(float _waitSec)
	{
		yield return new WaitForSeconds(_waitSec);
		// The caller is handled only when _objectPrent is set and active in the hierarchy; a null
		// or hidden caller is left alone.
		if (this._uiMoveControllerBasic._objectPrent != null && this._uiMoveControllerBasic._objectPrent.activeInHierarchy)
		{
			// With no _callfunction the caller is simply deactivated; otherwise that method name
			// is sent to it, and that method decides how to close.
			if (string.IsNullOrEmpty(this._uiMoveControllerBasic._callfunction))
			{
				this._uiMoveControllerBasic._objectPrent.SetActive(false);
			}
			else
			{
				this._uiMoveControllerBasic._objectPrent.SendMessage(this._uiMoveControllerBasic._callfunction);
			}
		}
		// One extra frame passes between closing the caller and opening the target; ActiveObject
		// runs whether or not there was a caller.
		yield return null;
		this.ActiveObject();
		yield break;
	}

	/// <summary>
	/// Hides every window in _targetWindowList except the target's own slot, slot 35, and slot 16
	/// when the window type is 24. Slots are compared by object, so a slot holding the same
	/// GameObject as a kept slot also stays visible.
	/// </summary>
	private void DisableAll()
	{
		switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
		{
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
			// The bounds test comes first because the type number indexes the array. An open
			// campaign lobby requested for the other season loses its map here; the matching
			// season keeps it.
			if (this._uiMoveControllerBasic.GetTransWindowType() < this._targetWindowList.Length && this._targetWindowList[this._uiMoveControllerBasic.GetTransWindowType()] != null)
			{
				if (this._targetWindowList[this._uiMoveControllerBasic.GetTransWindowType()].activeSelf)
				{
					int lastSelectModeSeason = UserCampaignManager.GetLastSelectModeSeason();
					UIMoveTargetWindowsType lobbyType = (UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType();
					if (lobbyType == UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY)
					{
						if (lastSelectModeSeason != 0 && (bool)this._objectCampaignMap)
						{
							this._objectCampaignMap.SetActive(false);
						}
					}
					else if (lobbyType == UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY)
					{
						if (lastSelectModeSeason != 1 && (bool)this._objectCampaignMap)
						{
							this._objectCampaignMap.SetActive(false);
						}
					}
				}
			}
			break;
		}
		int windowCount = this._targetWindowList.Length;
		for (int i = 0; i < windowCount; i++)
		{
			if (this._targetWindowList[i] == null)
			{
				continue;
			}
			// If the window type is not a valid index, every slot is skipped and nothing is
			// hidden.
			if (this._uiMoveControllerBasic.GetTransWindowType() >= this._targetWindowList.Length)
			{
				continue;
			}
			if (this._targetWindowList[i] == this._targetWindowList[this._uiMoveControllerBasic.GetTransWindowType()])
			{
				continue;
			}
			// Slot 35 is never hidden here; WebViewTutorialAfterActiveProcess opens it for the web
			// view event target.
			if (this._targetWindowList[i] == this._targetWindowList[35])
			{
				continue;
			}
			if (this._uiMoveControllerBasic.GetTransWindowType() == 24 && this._targetWindowList[i] == this._targetWindowList[16])
			{
				continue;
			}
			// Only active windows are switched off, so inactive ones are left alone.
			if (this._targetWindowList[i].activeSelf)
			{
				this._targetWindowList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Opens the target for the stored request, mostly by activating a fixed slot and sending it
	/// the sub-index by method name. SendMessage resolves names at runtime, so renaming a receiving
	/// method still compiles but breaks the move. After the switch, a nonzero _tutorialCode starts
	/// the tutorial and OnFadeOut ends the transition; the special mode battle cases return before
	/// both.
	/// </summary>
	private void ActiveObject()
	{
		GameUtil.Log("ActiveObject : " + (UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType() + " SubIndex : " + this._uiMoveControllerBasic._windowSubIndex);
		switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
		{
		case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
			this._targetWindowList[17].SetActive(true);
			this._targetWindowList[17].SendMessage("OnAttendanceWindow", AttendanceEvent.AE_ALREADY);
			break;
		case UIMoveTargetWindowsType.UTWT_TUTORIAL:
			this._targetWindowList[15].SetActive(true);
			// The tutorial window receives the sub-index as its group index.
			this._targetWindowList[15].SendMessage("SetGroupIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
			this._targetWindowList[0].SetActive(true);
			break;
		case UIMoveTargetWindowsType.UTWT_MISSION:
			this._targetWindowList[3].SetActive(true);
			this._targetWindowList[3].SendMessage("SelectTabIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		// The guild window is activated through the slot at its own type number but receives
		// SelectTabIndex at slot 7, so both slots must refer to the guild window.
		case UIMoveTargetWindowsType.UTWT_GUILD:
			this._targetWindowList[_uiMoveControllerBasic.GetTransWindowType()].SetActive(true);
			this._targetWindowList[7].SendMessage("SelectTabIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_DICTIONARY:
			this._targetWindowList[8].SetActive(true);
			this._targetWindowList[8].SendMessage("SelectTabIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
			this._targetWindowList[16].SetActive(true);
			break;
		// CreateShop is sent before SelectShopTabType, so the tab is chosen after the shop is
		// built.
		case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
			this._targetWindowList[9].SetActive(true);
			this._targetWindowList[9].SendMessage("CreateShop");
			this._targetWindowList[9].SendMessage("SelectShopTabType", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_COSTUME_SHOP:
			this._targetWindowList[39].SetActive(true);
			this._targetWindowList[39].SendMessage("SetCostumeShopWindow", new CostumeWindowData(0u, CostumeWindowOpenType.CWOP_SHOPWINDOW, CostumeData.GetCostumeBasicListSalesList(), LocalTextData.GetLocalText(64000)));
			break;
		case UIMoveTargetWindowsType.UTWT_FRIEND:
			this._targetWindowList[21].SetActive(true);
			this._targetWindowList[21].SendMessage("SelectTabIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_RANKING:
			this._targetWindowList[13].SetActive(true);
			break;
		case UIMoveTargetWindowsType.UTWT_MAILWINDOW:
			this._targetWindowList[14].SetActive(true);
			this._targetWindowList[14].SendMessage("SelectTabIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_ESCORT:
			this._targetWindowList[6].SetActive(true);
			break;
		// Territory opens slot 5 and sends OnItemClick with the territory entry the sub-index
		// resolves to. If the entry is not found, the code logs and returns, skipping the tutorial
		// setup and OnFadeOut.
		case UIMoveTargetWindowsType.UTWT_TERRITORY:
		{
			this._targetWindowList[5].SetActive(true);
			TerritoryInvenBasic territoryInvenBasicByObjectIndex = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(this._uiMoveControllerBasic._windowSubIndex, true);
			if (territoryInvenBasicByObjectIndex == null)
			{
				GameUtil.Log("HowToStrongerWindow : ActiveObject : TerritoryInvenBasic null");
				return;
			}
			if (territoryInvenBasicByObjectIndex.GetInvenState() == InvenState.IS_EQUIP)
			{
				this._targetWindowList[5].SendMessage("OnItemClick", territoryInvenBasicByObjectIndex);
			}
			else
			{
				this._targetWindowList[5].SendMessage("OnItemClick", territoryInvenBasicByObjectIndex);
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_ARENA:
			this._targetWindowList[2].SetActive(true);
			break;
		// Season 1 lobby records season 0 as last selected before opening, which later lets
		// OnFadeIn and DisableAll reuse this window. Sub-index 0 focuses chapter 1. Any other
		// value decodes as stage * 10 + level, so 73 is stage 7 at level 3; the code then focuses
		// that stage's chapter and passes stage and level in CampaignLobbyData. A stage with no
		// battle data opens nothing.
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
		{
			int season = 0;
			UserCampaignManager.SetlastSelectModeSeason(season);
			if (this._uiMoveControllerBasic._windowSubIndex != 0)
			{
				int stageNumber = this._uiMoveControllerBasic._windowSubIndex / 10;
				int stageLevel = this._uiMoveControllerBasic._windowSubIndex % 10;
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(season).GetCampaignBattleBasicByNumber(stageNumber, false);
				if (campaignBattleBasicByNumber != null)
				{
					int startIndexByChapter = CampaignModeData.Data(season).GetStartIndexByChapter(campaignBattleBasicByNumber._chapterIndex);
					// Text 1199 appears when the chapter's start index is not below the progress
					// at level 0, but the lobby still opens.
					if (startIndexByChapter >= UserCampaignManager.GetStageNumber(season, 0) && FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1199), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					// Activating an already active object does nothing, so an open window instead
					// gets SetCampaignSeasonMode and the map is shown again; a closed window is
					// activated.
					if (this._targetWindowList[1].activeInHierarchy)
					{
						this._targetWindowList[1].SendMessage("SetCampaignSeasonMode");
						this._objectCampaignMap.SetActive(true);
					}
					else
					{
						this._targetWindowList[1].SetActive(true);
					}
					this._targetWindowList[1].SendMessage("SetFocusChapter", campaignBattleBasicByNumber._chapterIndex);
					this._targetWindowList[1].SendMessage("SetCampaignLobbyData", new CampaignLobbyData(campaignBattleBasicByNumber, stageLevel));
				}
			}
			else
			{
				if (this._targetWindowList[1].activeInHierarchy)
				{
					this._targetWindowList[1].SendMessage("SetCampaignSeasonMode");
					this._objectCampaignMap.SetActive(true);
				}
				else
				{
					this._targetWindowList[1].SetActive(true);
				}
				this._targetWindowList[1].SendMessage("SetFocusChapter", 1);
			}
			break;
		}
		// Season 2 lobby mirrors season 1, with season index 1 and window slot 44.
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
		{
			int season = 1;
			UserCampaignManager.SetlastSelectModeSeason(season);
			if (this._uiMoveControllerBasic._windowSubIndex != 0)
			{
				int stageNumber = this._uiMoveControllerBasic._windowSubIndex / 10;
				int stageLevel = this._uiMoveControllerBasic._windowSubIndex % 10;
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(season).GetCampaignBattleBasicByNumber(stageNumber, false);
				if (campaignBattleBasicByNumber != null)
				{
					int startIndexByChapter = CampaignModeData.Data(season).GetStartIndexByChapter(campaignBattleBasicByNumber._chapterIndex);
					if (startIndexByChapter >= UserCampaignManager.GetStageNumber(season, 0) && FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1199), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					if (this._targetWindowList[44].activeInHierarchy)
					{
						this._targetWindowList[44].SendMessage("SetCampaignSeasonMode");
						this._objectCampaignMap.SetActive(true);
					}
					else
					{
						this._targetWindowList[44].SetActive(true);
					}
					this._targetWindowList[44].SendMessage("SetFocusChapter", campaignBattleBasicByNumber._chapterIndex);
					this._targetWindowList[44].SendMessage("SetCampaignLobbyData", new CampaignLobbyData(campaignBattleBasicByNumber, stageLevel));
				}
			}
			else
			{
				if (this._targetWindowList[44].activeInHierarchy)
				{
					this._targetWindowList[44].SendMessage("SetCampaignSeasonMode");
					this._objectCampaignMap.SetActive(true);
				}
				else
				{
					this._targetWindowList[44].SetActive(true);
				}
				this._targetWindowList[44].SendMessage("SetFocusChapter", 1);
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
			this.SetSpecialModeLobby(SpecialModeType.SMT_RUNE);
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
			this.SetSpecialModeLobby(SpecialModeType.SMT_GROWTH);
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
			this.SetSpecialModeLobby(SpecialModeType.SMT_EVENT);
			break;
		// Campaign battle: the packed sub-index selects stage and difficulty. The difficulty is
		// stored for the season before StageBattleReady carries the stage's battle data. Sub-index
		// 0 sends nothing but still reaches the tutorial check and OnFadeOut.
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
		{
			int season = 0;
			UserCampaignManager.SetlastSelectModeSeason(season);
			if (this._uiMoveControllerBasic._windowSubIndex != 0)
			{
				int stageNumber = this._uiMoveControllerBasic._windowSubIndex / 10;
				int stageLevel = this._uiMoveControllerBasic._windowSubIndex % 10;
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(season).GetCampaignBattleBasicByNumber(stageNumber, false);
				if (campaignBattleBasicByNumber != null)
				{
					UserCampaignManager.SetSelectChapterLevel(season, (StageLevelValue)stageLevel);
					this._objectCampaignStageStarter.SendMessage("StageBattleReady", campaignBattleBasicByNumber);
				}
				else if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
		{
			int season = 1;
			UserCampaignManager.SetlastSelectModeSeason(season);
			if (this._uiMoveControllerBasic._windowSubIndex != 0)
			{
				int stageNumber = this._uiMoveControllerBasic._windowSubIndex / 10;
				int stageLevel = this._uiMoveControllerBasic._windowSubIndex % 10;
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(season).GetCampaignBattleBasicByNumber(stageNumber, false);
				if (campaignBattleBasicByNumber != null)
				{
					UserCampaignManager.SetSelectChapterLevel(season, (StageLevelValue)stageLevel);
					this._objectCampaignStageStarter.SendMessage("StageBattleReady", campaignBattleBasicByNumber);
				}
				else if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;
		}
		// Returning here means the tutorial check and OnFadeOut after the switch do not run for
		// the special mode battles.
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
			this.SetSpecialModeBattleStarter(SpecialModeType.SMT_RUNE);
			return;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
			this.SetSpecialModeBattleStarter(SpecialModeType.SMT_GROWTH);
			return;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
			this.SetSpecialModeBattleStarter(SpecialModeType.SMT_EVENT);
			return;
		case UIMoveTargetWindowsType.UTWT_BAG:
			this._targetWindowList[23].SetActive(true);
			this._targetWindowList[23].SendMessage("SelectTabIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_COMBINATION:
			this._targetWindowList[24].SetActive(true);
			this._targetWindowList[24].SendMessage("CurrentSelectIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		case UIMoveTargetWindowsType.UTWT_DUEL_MAIN:
			this._targetWindowList[25].SetActive(true);
			break;
		// Here the sub-index is a guide item code; an unknown code opens nothing.
		case UIMoveTargetWindowsType.UTWT_GUIDE:
		{
			GuideItemBasic guideItemBasicByCode = GuideData.GetGuideItemBasicByCode(this._uiMoveControllerBasic._windowSubIndex);
			if (guideItemBasicByCode != null)
			{
				this._targetWindowList[26].SetActive(true);
				this._targetWindowList[26].SendMessage("CurrentSelectIndex", guideItemBasicByCode._tabIndex);
				this._targetWindowList[26].SendMessage("SetRepleaceSelectItemBasicIndex", GuideData.GetArrayByGuideBasic(guideItemBasicByCode));
			}
			break;
		}
		// The three review targets share slot 27 and differ only in the first ReviewPostsListData
		// value; the sub-index is passed as the second.
		case UIMoveTargetWindowsType.UTWT_CHAR_REVIEW:
			this._targetWindowList[27].SetActive(true);
			this._targetWindowList[27].SendMessage("SetReviewWindow", new ReviewPostsListData(0, this._uiMoveControllerBasic._windowSubIndex));
			break;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_STAGE_REVIEW:
			this._targetWindowList[27].SetActive(true);
			this._targetWindowList[27].SendMessage("SetReviewWindow", new ReviewPostsListData(7, this._uiMoveControllerBasic._windowSubIndex));
			break;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_STAGE_REVIEW:
			this._targetWindowList[27].SetActive(true);
			this._targetWindowList[27].SendMessage("SetReviewWindow", new ReviewPostsListData(31, this._uiMoveControllerBasic._windowSubIndex));
			break;
		// Builds a viewer for the character whose code is the sub-index, at its growth max level;
		// IsMoveAble has already refused unknown codes.
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW:
		{
			CharBasic charBasicByCode = CharInfoData.GetCharBasicByCode(this._uiMoveControllerBasic._windowSubIndex);
			BattleCharData charData = new BattleCharData(GameUtil.ConvertSimpleByCharCode(charBasicByCode._code, (short)charBasicByCode._growthInfo._maxLevel, 0));
			this._targetWindowList[28].SetActive(true);
			this._targetWindowList[28].SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo(4, charData));
			break;
		}
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_LEVEL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SKILL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_RUNE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_EVOLUTION:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SOULITEM:
		{
			// Each tab target maps to a tab index and a sort type: level 0, skill 1, rune 2, soul
			// item 3, evolution 5. The character comes from CharInvenManager by that sort type and
			// the sub-index. The tab is selected only after the viewer data is set.
			int tabIndex = 0;
			CharSortType charSortType = CharSortType.NONE;
			switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
			{
			case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_LEVEL:
				tabIndex = 0;
				charSortType = CharSortType.CIST_TUTORIAL_LEVELUP;
				break;
			case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SKILL:
				tabIndex = 1;
				charSortType = CharSortType.CIST_TUTORIAL_SKILLUP;
				break;
			case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_RUNE:
				tabIndex = 2;
				charSortType = CharSortType.CIST_TUTORIAL_RUNE;
				break;
			case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_EVOLUTION:
				tabIndex = 5;
				charSortType = CharSortType.CIST_TUTORIAL_EVOLUTION;
				break;
			case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SOULITEM:
				tabIndex = 3;
				charSortType = CharSortType.CIST_TUTORIAL_SOUL_ITEM;
				break;
			}
			CharInvenBasic charSortByCharCardTabType = CharInvenManager.GetCharSortByCharCardTabType(charSortType, this._uiMoveControllerBasic._windowSubIndex);
			CharBasic charBasic = charSortByCharCardTabType.GetCharBasic();
			BattleCharData charData = new BattleCharData(GameUtil.ConvertSimpleByCharInven(charSortByCharCardTabType, 0));
			this._targetWindowList[28].SetActive(true);
			this._targetWindowList[28].SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo(3, charData));
			this._targetWindowList[28].SendMessage("OnClickTabButton", tabIndex);
			break;
		}
		case UIMoveTargetWindowsType.UTWT_RUNE_INVENTORY:
			this._targetWindowList[33].SetActive(true);
			// The rune inventory receives the sub-index as the last ViewerCardInfo argument.
			this._targetWindowList[33].SendMessage("SetCharEquipmentWindow", new ViewerCardInfo(2, 0, 0, 0u, 0u, null, null, string.Empty, false, this._uiMoveControllerBasic._windowSubIndex));
			break;
		case UIMoveTargetWindowsType.UTWT_SOUL_ITEM_INVENTORY:
			this._targetWindowList[42].SetActive(true);
			this._targetWindowList[42].SendMessage("SetCharSoulItemWindow", new ViewerCardInfo(19, 0, 0, 0u, 0u, null, null, "OnCompleteClose", false, 0));
			this._targetWindowList[42].SendMessage("SelectWindow");
			break;
		// The web view event window opens from a coroutine that waits for the tutorial manager, so
		// the tutorial setup below this switch runs first.
		case UIMoveTargetWindowsType.UTWT_LOBBY_WEBVIEW_EVENT_BUTTON:
			base.StartCoroutine("WebViewTutorialAfterActiveProcess");
			break;
		case UIMoveTargetWindowsType.UTWT_DEVIL_CASTLE:
			this._targetWindowList[36].SetActive(true);
			break;
		case UIMoveTargetWindowsType.UTWT_WORLD_BOSS:
			this._targetWindowList[37].SetActive(true);
			break;
		case UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN:
			this._targetWindowList[38].SetActive(true);
			break;
		case UIMoveTargetWindowsType.UTWT_PARTY_RAID:
			this._targetWindowList[40].SetActive(true);
			break;
		case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
			this._targetWindowList[43].SetActive(true);
			break;
		// The first time, the storybook window is found by path, or loaded under the Modals
		// object, and cached in slot 48; later requests reuse it. Without FindObjectManager, slot
		// 48 must already hold the window.
		case UIMoveTargetWindowsType.UTWT_STORYBOOK_WINDOW:
			if (FindObjectManager.instance != null && this._targetWindowList[48] == null)
			{
				this._targetWindowList[48] = FindObjectManager.instance.GetObject("Prefabs/StoryMode/StoryModeWindow - Modal");
				if (this._targetWindowList[48] == null)
				{
					this._targetWindowList[48] = FindObjectManager.instance.ObjectResourcesLoad("Prefabs/StoryMode/StoryModeWindow - Modal", FindObjectManager.instance.GetObject("Modals"));
				}
			}
			this._targetWindowList[48].SetActive(true);
			this._targetWindowList[48].SendMessage("CurrentSelectIndex", this._uiMoveControllerBasic._windowSubIndex);
			break;
		}
		// Runs after the target opens, so the tutorial starts on top of it; a zero code or a
		// missing manager skips it.
		if (this._uiMoveControllerBasic._tutorialCode != 0 && this._newbieTutoManager != null)
		{
			this._newbieTutoManager.SetActive(true);
			this._newbieTutoManager.SendMessage("SetUpTutorial", this._uiMoveControllerBasic._tutorialCode);
		}
		this.OnFadeOut();
	}

	/// <summary>
	/// SpecialModeManager receives the mode type and the sub-index as its tab before slot 10 is
	/// activated and told to load its data.
	/// </summary>
	private void SetSpecialModeLobby(SpecialModeType _type)
	{
		SpecialModeManager.SetCurrentModeType(_type);
		SpecialModeManager.SetCurrentTabIndex(this._uiMoveControllerBasic._windowSubIndex);
		this._targetWindowList[10].SetActive(true);
		this._targetWindowList[10].SendMessage("SetSpecialModeWindowData");
	}

	/// <summary>
	/// Checks the special mode stage limit again when the battle is opened, and on failure shows
	/// the labelled notice. On success it records the mode and the battle's own _tabIndex, not the
	/// sub-index, then sends the battle to _objectSpecialModeBattleStarter. A battle that is not
	/// found is only logged.
	/// </summary>
	private void SetSpecialModeBattleStarter(SpecialModeType _type)
	{
		SpecialModeBattleBasic battleBasicByTypeAndIndex = SpecialModeData.GetBattleBasicByTypeAndIndex(_type, this._uiMoveControllerBasic._windowSubIndex);
		int season = 0;
		int checkLevel = 0;
		if (battleBasicByTypeAndIndex == null)
		{
			GameUtil.Log("UIMoveController SetSpecialModeBattleStarterFail SpecialModeBattleBasic null");
		}
		else if (UserCampaignManager.GetStageNumber(season, checkLevel) <= battleBasicByTypeAndIndex._campaignStageLimit)
		{
			CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(season).GetCampaignBattleBasicByNumber(battleBasicByTypeAndIndex._campaignStageLimit, false);
			if (campaignBattleBasicByNumber != null)
			{
				int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
				int chapterStageNumberByNumber = CampaignModeData.Data(season).GetChapterStageNumberByNumber(battleBasicByTypeAndIndex._campaignStageLimit);
				string noticeText = LocalTextData.GetLocalText(1467);
				string levelLabel = string.Empty;
				// checkLevel is always 0, so the 1191 label is always used.
				if (checkLevel == 0)
				{
					levelLabel = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
				}
				else
				{
					levelLabel = string.Format("[{0}]", LocalTextData.GetLocalText(1192));
				}
				string limitStageText = string.Format("{2} {0}-{1}", chapterIndex, chapterStageNumberByNumber, levelLabel);
				noticeText = noticeText.Replace("$", CampaignModeData.Data(season).GetSeasonLocalText());
				noticeText = noticeText.Replace("@", limitStageText);
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(noticeText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			else if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else
		{
			SpecialModeManager.SetCurrentModeType(_type);
			SpecialModeManager.SetCurrentTabIndex(battleBasicByTypeAndIndex._tabIndex);
			this._objectSpecialModeBattleStarter.SendMessage("SetSpecialModeBattleReady", battleBasicByTypeAndIndex);
		}
	}

	/// <summary>
	/// Fades the black screen out over 0.3 seconds for window targets; this method starts no
	/// fade-out for the second group.
	/// </summary>
	private void OnFadeOut()
	{
		switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
		{
		case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_MISSION:
		case UIMoveTargetWindowsType.UTWT_DICTIONARY:
		case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
		case UIMoveTargetWindowsType.UTWT_RANKING:
		case UIMoveTargetWindowsType.UTWT_MAILWINDOW:
		case UIMoveTargetWindowsType.UTWT_TUTORIAL:
		case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
		case UIMoveTargetWindowsType.UTWT_FRIEND:
		case UIMoveTargetWindowsType.UTWT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_BAG:
		case UIMoveTargetWindowsType.UTWT_COMBINATION:
		case UIMoveTargetWindowsType.UTWT_GUIDE:
		case UIMoveTargetWindowsType.UTWT_CHAR_REVIEW:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_LEVEL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SKILL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_RUNE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_EVOLUTION:
		case UIMoveTargetWindowsType.UTWT_RUNE_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_LOBBY_WEBVIEW_EVENT_BUTTON:
		case UIMoveTargetWindowsType.UTWT_DEVIL_CASTLE:
		case UIMoveTargetWindowsType.UTWT_COSTUME_SHOP:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SOULITEM:
		case UIMoveTargetWindowsType.UTWT_SOUL_ITEM_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_STORYBOOK_WINDOW:
			BlackScene.instance.SetFadeOut(null, 0.3f);
			break;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
		case UIMoveTargetWindowsType.UTWT_ARENA:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
		case UIMoveTargetWindowsType.UTWT_TERRITORY:
		case UIMoveTargetWindowsType.UTWT_ESCORT:
		case UIMoveTargetWindowsType.UTWT_GUILD:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
		case UIMoveTargetWindowsType.UTWT_DUEL_MAIN:
		case UIMoveTargetWindowsType.UTWT_WORLD_BOSS:
		case UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN:
		case UIMoveTargetWindowsType.UTWT_PARTY_RAID:
		case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
			return;
		}
	}

	/// <summary>
	/// Sends a lobby-object target into the lobby level. It sets the window LobbyDefaultWindow
	/// should show, clears the caller reference, stores the request there and fades to black before
	/// LoadLobbyScene. Battle and review types return without loading; SelectTarget shows its
	/// prompt only when IsLobbyObject is true, which it is not for any of them.
	/// </summary>
	private void OnMsgOk()
	{
		switch ((UIMoveTargetWindowsType)this._uiMoveControllerBasic.GetTransWindowType())
		{
		case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_MISSION:
		case UIMoveTargetWindowsType.UTWT_DICTIONARY:
		case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
		case UIMoveTargetWindowsType.UTWT_RANKING:
		case UIMoveTargetWindowsType.UTWT_MAILWINDOW:
		case UIMoveTargetWindowsType.UTWT_TUTORIAL:
		case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
		case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
		case UIMoveTargetWindowsType.UTWT_FRIEND:
		case UIMoveTargetWindowsType.UTWT_LOBBY:
		case UIMoveTargetWindowsType.UTWT_BAG:
		case UIMoveTargetWindowsType.UTWT_COMBINATION:
		case UIMoveTargetWindowsType.UTWT_GUIDE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_LEVEL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SKILL:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_RUNE:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_EVOLUTION:
		case UIMoveTargetWindowsType.UTWT_RUNE_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_LOBBY_WEBVIEW_EVENT_BUTTON:
		case UIMoveTargetWindowsType.UTWT_COSTUME_SHOP:
		case UIMoveTargetWindowsType.UTWT_CHAR_CARD_TAB_SOULITEM:
		case UIMoveTargetWindowsType.UTWT_SOUL_ITEM_INVENTORY:
		case UIMoveTargetWindowsType.UTWT_STORYBOOK_WINDOW:
			// These plain window targets leave no lobby window preselected.
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NONE);
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_SPECIAL);
			break;
		case UIMoveTargetWindowsType.UTWT_GUILD:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_GUILD);
			break;
		case UIMoveTargetWindowsType.UTWT_ARENA:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_ARENA);
			break;
		case UIMoveTargetWindowsType.UTWT_TERRITORY:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_TERROTPRIAL_EXPANSION);
			break;
		case UIMoveTargetWindowsType.UTWT_ESCORT:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_ESCORT_BATTLE);
			break;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_CAMPAIGN_SEASON1);
			break;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_CAMPAIGN_SEASON2);
			break;
		case UIMoveTargetWindowsType.UTWT_DUEL_MAIN:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_DUEL_MAIN);
			break;
		case UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NEW_STAR_DUEL_MAIN);
			break;
		case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_ARENA_TOURNAMENT);
			break;
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
		case UIMoveTargetWindowsType.UTWT_CHAR_REVIEW:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_STAGE_REVIEW:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_STAGE_REVIEW:
			return;
		}
		// Cleared before storing, so any later use of this request finds no caller to close;
		// DisableCallObject skips a null _objectPrent.
		this._uiMoveControllerBasic._objectPrent = null;
		LobbyDefaultWindow.SetUiMoveControllerbasic(this._uiMoveControllerBasic);
		BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(this.LoadLobbyScene));
	}

	/// <summary>
	/// Clears the request LobbyDefaultWindow holds; this component keeps its own reference until
	/// the next SelectTarget.
	/// </summary>
	private void OnMsgX()
	{
		LobbyDefaultWindow.InitUiMoveControllerBasic();
	}

	/// <summary>
	/// Fade callback from OnMsgOk that starts the asynchronous load of the lobby level.
	/// </summary>
	private void LoadLobbyScene()
	{
		LoadingManager.LoadLevelAsync((int)LevelType.LT_LOBBY, string.Empty);
	}

	private IEnumerator WebViewTutorialAfterActiveProcess()
	{
		// The first yield lets ActiveObject finish, including activating _newbieTutoManager for a
		// nonzero tutorial code, before the loop tests it.
		yield return null;
		while (this._newbieTutoManager.activeInHierarchy)
		{
			yield return null;
		}
		// Opens only once the tutorial object is inactive; DisableAll never hides this slot.
		this._targetWindowList[35].SetActive(true);
		this._targetWindowList[35].SendMessage("OnOpenEvent");
		yield break;
	}
}
