/*
 * Turns one CharGetPlaceBasic record into a row with a mode label, a place label and a button
 * whose state decides whether a click goes through. SetPlaceItem branches on the record's window
 * type. It builds both texts from localized strings or data tables and picks a button state from
 * the player's campaign progress, compared against each mode's stage limit. SetEventTrigger and
 * SetButtonPBE must run before SetPlaceItem, because it reads the button-enable mode and the click
 * handler needs the trigger object. OnClickPlaceGo passes the stored record to the trigger, but
 * only while the state is NBS_NORMAL.
 */
using System;
using UnityEngine;

public class PlaceGridItem : MonoBehaviour
{
	/// <summary>
	/// Activated at the end of SetPlaceItem, which then sends it "SetButtonEnableColor" with the
	/// state that was chosen.
	/// </summary>
	public GameObject _objectButton;

	/// <summary>
	/// Receives the mode heading built in SetPlaceItem; _labelPlace below gets the place detail,
	/// which may be empty.
	/// </summary>
	public UILabel _labelMode;

	public UILabel _labelPlace;

	/// <summary>
	/// Holds the record last given to SetPlaceItem; OnClickPlaceGo sends it back out unchanged, so
	/// it stays null until SetPlaceItem has run.
	/// </summary>
	private CharGetPlaceBasic _basic;

	/// <summary>
	/// Receiver of the "GetCharPlace" message on click; it must be assigned before a normal-state
	/// click or the send has no object.
	/// </summary>
	private GameObject _eventTrigger;

	/// <summary>
	/// Read while SetPlaceItem runs and again at its end; changing it afterwards does not update
	/// the button until SetPlaceItem runs again.
	/// </summary>
	private PlaceButtonEnable _pbeState;

	/// <summary>
	/// Starts disabled, so a row is not clickable until SetPlaceItem chooses NBS_NORMAL.
	/// </summary>
	private NguiButtonState _buttonState = NguiButtonState.NBS_DISABLE;

	/// <summary>
	/// Private, so only this class, or Unity messaging by method name such as SendMessage, can set
	/// it.
	/// </summary>
	private void SetEventTrigger(GameObject _object)
	{
		this._eventTrigger = _object;
	}

	/// <summary>
	/// Must come before SetPlaceItem; PBE_BATTLE_START forces the button to NBS_OFF whatever the
	/// window type gives.
	/// </summary>
	private void SetButtonPBE(PlaceButtonEnable _pbe)
	{
		this._pbeState = _pbe;
	}

	/// <summary>
	/// Fills both labels and the button state from the record. A nonzero _getDescTextCode replaces
	/// the computed place text in every case, but the unlock checks still run in some branches.
	/// Most branches disable the button while GetStageNumber(0, 0) is at or below a mode-specific
	/// limit. For example, with a limit of 20 the button is disabled at stage 20 and normal at
	/// stage 21.
	/// </summary>
	private void SetPlaceItem(CharGetPlaceBasic _charGetPlaceBasic)
	{
		this._basic = _charGetPlaceBasic;
		string modeText = string.Empty;
		string placeText = string.Empty;
		// Reset for each call. A branch that sets no state keeps this disabled value, for example
		// Arena or Attendance with a nonzero _getDescTextCode, and so does any window type with no
		// case here, which also leaves both texts empty.
		this._buttonState = NguiButtonState.NBS_DISABLE;
		switch ((UIMoveTargetWindowsType)this._basic.GetWindowType())
		{
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
		{
			// Season data and progress are indexed by this value: 0 for the first-season cases, 1
			// for the second.
			int seasonIndex = 0;
			modeText = LocalTextData.GetLocalText(6893);
			// The shared mode string carries "@" and "#" placeholders, filled with the season's
			// own text and a second localized string.
			modeText = modeText.Replace("@", CampaignModeData.Data(seasonIndex).GetSeasonLocalText());
			modeText = modeText.Replace("#", LocalTextData.GetLocalText(21030));
			// A preset description wins over the default place text and leaves the button
			// disabled; only the else branch below enables it.
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = LocalTextData.GetLocalText(1518);
				this._buttonState = NguiButtonState.NBS_NORMAL;
			}
			// Entering from a battle start turns the button off even when the lobby branch enabled
			// it.
			if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
			{
				this._buttonState = NguiButtonState.NBS_OFF;
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
		{
			// Same steps as the first-season lobby, but every data lookup uses season index 1.
			int seasonIndex = 1;
			modeText = LocalTextData.GetLocalText(6893);
			modeText = modeText.Replace("@", CampaignModeData.Data(seasonIndex).GetSeasonLocalText());
			modeText = modeText.Replace("#", LocalTextData.GetLocalText(21030));
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = LocalTextData.GetLocalText(1518);
				this._buttonState = NguiButtonState.NBS_NORMAL;
			}
			if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
			{
				this._buttonState = NguiButtonState.NBS_OFF;
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
		{
			int seasonIndex = 0;
			modeText = LocalTextData.GetLocalText(6893);
			modeText = modeText.Replace("@", CampaignModeData.Data(seasonIndex).GetSeasonLocalText());
			modeText = modeText.Replace("#", LocalTextData.GetLocalText(21030));
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				string difficultyText = string.Empty;
				// The sub index packs stage and difficulty as stage*10+difficulty, so 123 gives
				// stage 12, difficulty 3.
				int stageNumber = this._basic._windowSubIndex / 10;
				int difficulty = this._basic._windowSubIndex % 10;
				// Difficulty 0 gets its own label; 1 and every higher value share the same label.
				if (difficulty == 0)
				{
					difficultyText = LocalTextData.GetLocalText(21031);
				}
				else if (difficulty == 1)
				{
					difficultyText = LocalTextData.GetLocalText(21032);
				}
				else
				{
					difficultyText = LocalTextData.GetLocalText(21032);
				}
				// The lookup returns null for a stage number the season table lacks, which sends
				// control to the fallback text below.
				CampaignModeBattleBasic battleBasic = CampaignModeData.Data(seasonIndex).GetCampaignBattleBasicByNumber(stageNumber, false);
				if (battleBasic != null)
				{
					// Converts the global battle index to a number within its chapter, so the
					// label reads chapter-stage.
					int chapterStageNumber = CampaignModeData.Data(seasonIndex).GetChapterStageNumberByNumber(battleBasic._index);
					placeText = string.Format("[{0}]{1}-{2}", difficultyText, battleBasic._chapterIndex, chapterStageNumber);
					// Progress on the same difficulty must reach the target stage. With progress
					// 11 and target 12 the button is disabled; with progress 12 it is normal.
					if (UserCampaignManager.GetStageNumber(seasonIndex, difficulty) < stageNumber)
					{
						this._buttonState = NguiButtonState.NBS_DISABLE;
					}
					else
					{
						this._buttonState = NguiButtonState.NBS_NORMAL;
					}
				}
				else
				{
					// Without table data, the label assumes ten stages per chapter, numbered 1 to
					// 10. Stage number 25 gives chapter 2 remainder 5, shown as 3-5; 30 gives
					// remainder 0, shown as 3-10.
					int chapter = stageNumber / 10;
					int stage = stageNumber % 10;
					if (stage != 0)
					{
						chapter++;
					}
					else
					{
						stage = 10;
					}
					placeText = string.Format("[{0}]{1}-{2}", difficultyText, chapter, stage);
					// A stage missing from the table is shown but turned off rather than merely
					// disabled.
					this._buttonState = NguiButtonState.NBS_OFF;
				}
			}
			if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
			{
				this._buttonState = NguiButtonState.NBS_OFF;
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
		{
			// Same layout as the first-season battle case, with index 1 and an extra season-level
			// unlock check.
			int seasonIndex = 1;
			modeText = LocalTextData.GetLocalText(6893);
			modeText = modeText.Replace("@", CampaignModeData.Data(seasonIndex).GetSeasonLocalText());
			modeText = modeText.Replace("#", LocalTextData.GetLocalText(21030));
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				string difficultyText = string.Empty;
				int stageNumber = this._basic._windowSubIndex / 10;
				int difficulty = this._basic._windowSubIndex % 10;
				if (difficulty == 0)
				{
					difficultyText = LocalTextData.GetLocalText(21031);
				}
				else if (difficulty == 1)
				{
					difficultyText = LocalTextData.GetLocalText(21032);
				}
				else
				{
					difficultyText = LocalTextData.GetLocalText(21032);
				}
				CampaignModeBattleBasic battleBasic = CampaignModeData.Data(seasonIndex).GetCampaignBattleBasicByNumber(stageNumber, false);
				if (battleBasic != null)
				{
					int chapterStageNumber = CampaignModeData.Data(seasonIndex).GetChapterStageNumberByNumber(battleBasic._index);
					placeText = string.Format("[{0}]{1}-{2}", difficultyText, battleBasic._chapterIndex, chapterStageNumber);
					// Before looking at per-difficulty progress, the season itself must be open.
					// Progress on the season type's first difficulty must exceed the season's
					// stage limit, otherwise the button stays disabled whatever the target stage
					// is.
					if (UserCampaignManager.GetStageNumber(CampaignModeData.Data(seasonIndex).GetCheckSeasonType(), 0) <= CampaignModeData.Data(seasonIndex).GetStageLimit())
					{
						this._buttonState = NguiButtonState.NBS_DISABLE;
					}
					else if (UserCampaignManager.GetStageNumber(seasonIndex, difficulty) < stageNumber)
					{
						this._buttonState = NguiButtonState.NBS_DISABLE;
					}
					else
					{
						this._buttonState = NguiButtonState.NBS_NORMAL;
					}
				}
				else
				{
					int chapter = stageNumber / 10;
					int stage = stageNumber % 10;
					if (stage != 0)
					{
						chapter++;
					}
					else
					{
						stage = 10;
					}
					placeText = string.Format("[{0}]{1}-{2}", difficultyText, chapter, stage);
					this._buttonState = NguiButtonState.NBS_OFF;
				}
			}
			if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
			{
				this._buttonState = NguiButtonState.NBS_OFF;
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_TERRITORY:
			// Territory applies the same campaign gate on both paths; the paths differ in text and
			// in how a missing item is handled.
			modeText = LocalTextData.GetLocalText(21040);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
				if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
				{
					this._buttonState = NguiButtonState.NBS_OFF;
				}
				else if (UserCampaignManager.GetStageNumber(0, 0) <= TerritorialData.GetOpenCampaignStageNum())
				{
					// Campaign progress at or below the territory opening stage keeps the button
					// disabled even with a preset description.
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			else
			{
				// Here the sub index is treated as an object index and looked up in the player's
				// territory inventory.
				TerritoryInvenBasic territoryInvenBasic = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(this._basic._windowSubIndex, true);
				if (territoryInvenBasic != null)
				{
					// The place text is the raw sub index followed by a localized suffix.
					placeText = string.Format("{0} {1}", this._basic._windowSubIndex, LocalTextData.GetLocalText(21041));
					if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
					{
						this._buttonState = NguiButtonState.NBS_OFF;
					}
					else if (UserCampaignManager.GetStageNumber(0, 0) <= TerritorialData.GetOpenCampaignStageNum())
					{
						this._buttonState = NguiButtonState.NBS_DISABLE;
					}
					else
					{
						this._buttonState = NguiButtonState.NBS_NORMAL;
					}
				}
				else
				{
					// No matching inventory entry: the row shows no place text and the button is
					// turned off.
					placeText = string.Empty;
					this._buttonState = NguiButtonState.NBS_OFF;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_ESCORT:
			// The escort unlock gate runs only when no description code is set; with one, the
			// state stays disabled from the reset.
			modeText = LocalTextData.GetLocalText(21050);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = string.Empty;
				if (UserCampaignManager.GetStageNumber(0, 0) <= EscortBattleInfoData.Info._escortPlayLimitCampaignStage)
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
			{
				this._buttonState = NguiButtonState.NBS_OFF;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_ARENA:
			// Like escort, the arena gate runs only without a description code, and the arena
			// campaign limit decides the state.
			modeText = LocalTextData.GetLocalText(21010);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = string.Empty;
				if (UserCampaignManager.GetStageNumber(0, 0) <= ArenaBattleInfoData.Info.GetArenaLimitCampaignStage())
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
			// Sub index 0 or 1 picks the place text; any other value leaves it empty but still
			// runs the unlock gate.
			modeText = LocalTextData.GetLocalText(21000);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (this._basic._windowSubIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21001);
				}
				else if (this._basic._windowSubIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21002);
				}
				// The character inventory limit comes from the shared UI ban table.
				if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage)
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
				if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
				{
					this._buttonState = NguiButtonState.NBS_OFF;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
			// The shop gate here runs whether or not a description code is set.
			modeText = LocalTextData.GetLocalText(21150);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = string.Empty;
			}
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				this._buttonState = NguiButtonState.NBS_DISABLE;
			}
			else
			{
				this._buttonState = NguiButtonState.NBS_NORMAL;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
			// Sub indices 0 through 4 each map to a place text; others leave it empty.
			modeText = LocalTextData.GetLocalText(21080);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (this._basic._windowSubIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21081);
				}
				else if (this._basic._windowSubIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21082);
				}
				else if (this._basic._windowSubIndex == 2)
				{
					placeText = LocalTextData.GetLocalText(21083);
				}
				else if (this._basic._windowSubIndex == 3)
				{
					placeText = LocalTextData.GetLocalText(21084);
				}
				else if (this._basic._windowSubIndex == 4)
				{
					placeText = LocalTextData.GetLocalText(21085);
				}
				if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
			// Attendance has no progress gate: without a description code it is always clickable.
			modeText = LocalTextData.GetLocalText(21160);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = string.Empty;
				this._buttonState = NguiButtonState.NBS_NORMAL;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_MISSION:
			// Mission rows are gated by the shop's campaign limit from the UI ban table, not by a
			// limit of their own.
			modeText = LocalTextData.GetLocalText(21020);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (this._basic._windowSubIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21021);
				}
				else if (this._basic._windowSubIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21022);
				}
				if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
			// The rune lobby's sub indices 0 to 5 map to tab texts that the rune battle case below
			// reuses by tab index.
			modeText = LocalTextData.GetLocalText(21090);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (this._basic._windowSubIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21091);
				}
				else if (this._basic._windowSubIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21092);
				}
				else if (this._basic._windowSubIndex == 2)
				{
					placeText = LocalTextData.GetLocalText(21093);
				}
				else if (this._basic._windowSubIndex == 3)
				{
					placeText = LocalTextData.GetLocalText(21094);
				}
				else if (this._basic._windowSubIndex == 4)
				{
					placeText = LocalTextData.GetLocalText(21095);
				}
				else if (this._basic._windowSubIndex == 5)
				{
					placeText = LocalTextData.GetLocalText(21096);
				}
				// The gate uses the minimum campaign stage recorded for the rune special mode.
				if (UserCampaignManager.GetStageNumber(0, 0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_RUNE))
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
			// Growth lobby sub indices 0 to 6 map to tab texts that the growth battle case reuses.
			modeText = LocalTextData.GetLocalText(21100);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (this._basic._windowSubIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21101);
				}
				else if (this._basic._windowSubIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21102);
				}
				else if (this._basic._windowSubIndex == 2)
				{
					placeText = LocalTextData.GetLocalText(21103);
				}
				else if (this._basic._windowSubIndex == 3)
				{
					placeText = LocalTextData.GetLocalText(21104);
				}
				else if (this._basic._windowSubIndex == 4)
				{
					placeText = LocalTextData.GetLocalText(21105);
				}
				else if (this._basic._windowSubIndex == 5)
				{
					placeText = LocalTextData.GetLocalText(21106);
				}
				else if (this._basic._windowSubIndex == 6)
				{
					placeText = LocalTextData.GetLocalText(21107);
				}
				if (UserCampaignManager.GetStageNumber(0, 0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_GROWTH))
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
			// Event lobby sub indices 0 to 4 map to tab texts that the event battle case reuses.
			modeText = LocalTextData.GetLocalText(21110);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (this._basic._windowSubIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21111);
				}
				else if (this._basic._windowSubIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21112);
				}
				else if (this._basic._windowSubIndex == 2)
				{
					placeText = LocalTextData.GetLocalText(21113);
				}
				else if (this._basic._windowSubIndex == 3)
				{
					placeText = LocalTextData.GetLocalText(21114);
				}
				else if (this._basic._windowSubIndex == 4)
				{
					placeText = LocalTextData.GetLocalText(21115);
				}
				if (UserCampaignManager.GetStageNumber(0, 0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_EVENT))
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
		{
			// The battle record is fetched by sub index before the description check; its
			// _tabIndex and _stageName are read only when no description code is set.
			SpecialModeBattleBasic battleBasic = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_RUNE, _charGetPlaceBasic._windowSubIndex);
			modeText = LocalTextData.GetLocalText(21170);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (battleBasic._tabIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21091);
				}
				else if (battleBasic._tabIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21092);
				}
				else if (battleBasic._tabIndex == 2)
				{
					placeText = LocalTextData.GetLocalText(21093);
				}
				else if (battleBasic._tabIndex == 3)
				{
					placeText = LocalTextData.GetLocalText(21094);
				}
				else if (battleBasic._tabIndex == 4)
				{
					placeText = LocalTextData.GetLocalText(21095);
				}
				else if (battleBasic._tabIndex == 5)
				{
					placeText = LocalTextData.GetLocalText(21096);
				}
				// The tab text and stage name are joined by a space. If the tab index matches none
				// of the branches, the text starts with that space.
				placeText = placeText + " " + battleBasic._stageName;
				// Each battle carries its own campaign limit, so two battles in one tab can unlock
				// at different points.
				if (UserCampaignManager.GetStageNumber(0, 0) <= battleBasic._campaignStageLimit)
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
		{
			// Same as the rune battle, but with growth-mode data, seven tab texts and the growth
			// mode-name string.
			SpecialModeBattleBasic battleBasic = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_GROWTH, _charGetPlaceBasic._windowSubIndex);
			modeText = LocalTextData.GetLocalText(21180);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (battleBasic._tabIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21101);
				}
				else if (battleBasic._tabIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21102);
				}
				else if (battleBasic._tabIndex == 2)
				{
					placeText = LocalTextData.GetLocalText(21103);
				}
				else if (battleBasic._tabIndex == 3)
				{
					placeText = LocalTextData.GetLocalText(21104);
				}
				else if (battleBasic._tabIndex == 4)
				{
					placeText = LocalTextData.GetLocalText(21105);
				}
				else if (battleBasic._tabIndex == 5)
				{
					placeText = LocalTextData.GetLocalText(21106);
				}
				else if (battleBasic._tabIndex == 6)
				{
					placeText = LocalTextData.GetLocalText(21107);
				}
				placeText = placeText + " " + battleBasic._stageName;
				if (UserCampaignManager.GetStageNumber(0, 0) <= battleBasic._campaignStageLimit)
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
		{
			// Same as the rune battle, with event-mode data and five tab texts.
			SpecialModeBattleBasic battleBasic = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_EVENT, _charGetPlaceBasic._windowSubIndex);
			modeText = LocalTextData.GetLocalText(21190);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				if (battleBasic._tabIndex == 0)
				{
					placeText = LocalTextData.GetLocalText(21111);
				}
				else if (battleBasic._tabIndex == 1)
				{
					placeText = LocalTextData.GetLocalText(21112);
				}
				else if (battleBasic._tabIndex == 2)
				{
					placeText = LocalTextData.GetLocalText(21113);
				}
				else if (battleBasic._tabIndex == 3)
				{
					placeText = LocalTextData.GetLocalText(21114);
				}
				else if (battleBasic._tabIndex == 4)
				{
					placeText = LocalTextData.GetLocalText(21115);
				}
				placeText = placeText + " " + battleBasic._stageName;
				// Disabled only when the event check for this battle index passes and progress is
				// at or below the limit. If the event check fails, the button is normal regardless
				// of progress.
				if (EventDateManager.IsEventCheckByTypeAndCode(2, (uint)battleBasic._index) && UserCampaignManager.GetStageNumber(0, 0) <= battleBasic._campaignStageLimit)
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		}
		case UIMoveTargetWindowsType.UTWT_COMBINATION:
			// Sub index 0 and every other value pick different mode headings; the place text does
			// not depend on the sub index.
			if (this._basic._windowSubIndex == 0)
			{
				modeText = LocalTextData.GetLocalText(1652);
			}
			else
			{
				modeText = LocalTextData.GetLocalText(21215);
			}
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = string.Empty;
			}
			// Combination rows reuse the shop campaign limit and run the gate even with a
			// description code.
			if (UserCampaignManager.GetStageNumber(0, 0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
			{
				this._buttonState = NguiButtonState.NBS_DISABLE;
			}
			else
			{
				this._buttonState = NguiButtonState.NBS_NORMAL;
			}
			break;
		case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
			// The tournament shares the arena campaign limit, gated only when no description code
			// is set.
			modeText = LocalTextData.GetLocalText(478);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = string.Empty;
				if (UserCampaignManager.GetStageNumber(0, 0) <= ArenaBattleInfoData.Info.GetArenaLimitCampaignStage())
				{
					this._buttonState = NguiButtonState.NBS_DISABLE;
				}
				else
				{
					this._buttonState = NguiButtonState.NBS_NORMAL;
				}
			}
			break;
		case UIMoveTargetWindowsType.UTWT_WORLD_BOSS:
			modeText = LocalTextData.GetLocalText(2788);
			if (this._basic._getDescTextCode != 0)
			{
				placeText = LocalTextData.GetLocalText(this._basic._getDescTextCode);
			}
			else
			{
				placeText = string.Empty;
			}
			// The world boss gate runs on both paths and uses its own limit from the world boss
			// data.
			if (UserCampaignManager.GetStageNumber(0, 0) <= WorldBossData.GetLimitCampaignStage())
			{
				this._buttonState = NguiButtonState.NBS_DISABLE;
			}
			else
			{
				this._buttonState = NguiButtonState.NBS_NORMAL;
			}
			break;
		}
		// Labels are written once after the switch, so a branch that leaves a text empty clears
		// any previous row content.
		this._labelMode.text = modeText;
		this._labelPlace.text = placeText;
		// A final override after every branch: PBE_BATTLE_START turns the button off for all
		// window types, including those whose case never checks it.
		if (this._pbeState == PlaceButtonEnable.PBE_BATTLE_START)
		{
			this._buttonState = NguiButtonState.NBS_OFF;
		}
		// The button is shown for every row, including disabled or off ones, and its look comes
		// from the state sent here.
		this._objectButton.SetActive(true);
		this._objectButton.SendMessage("SetButtonEnableColor", this._buttonState);
	}

	/// <summary>
	/// Wired as the row's click handler; it acts only on the state computed by the last
	/// SetPlaceItem call.
	/// </summary>
	public void OnClickPlaceGo()
	{
		// Disabled and off states both stop here, so neither a locked mode nor a battle-start row
		// forwards anything.
		if (this._buttonState != NguiButtonState.NBS_NORMAL)
		{
			return;
		}
		// Sends the whole record, not just its window type, so the receiver gets the sub index and
		// description code too.
		this._eventTrigger.SendMessage("GetCharPlace", this._basic);
	}
}
