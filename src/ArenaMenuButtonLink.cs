/*
 * Prepares the arena entry button on the PvP menu each time it is enabled, and opens the matching
 * window when it is clicked. OnEnable first writes the titles and background through SetTitle. If
 * the arena mode is closed, it then shows a mode-closed caution. Otherwise it shows the previous
 * season's top ranker, plus a caution naming the required stage when campaign progress has not
 * passed the arena limit stage. A click opens the tournament window directly during the tournament
 * open week; otherwise the screen fades before the arena window replaces the PvP menu.
 */
using UnityEngine;

public class ArenaMenuButtonLink : MonoBehaviour
{
	public GameObject _objectPVPMenu;
	public GameObject _objectArenaWindow;
	public GameObject _objectArenaTournamentWindow;
	public GameObject _objectArenaTournamentWaitingRoomWindow;
	public GameObject _objectCautionButton;
	public GameObject _objectPrevSeasonRanker;
	public GameObject _objectTitle;
	public GameObject _objectTitleUnder;
	public GameObject _objectSubTitle;
	public GameObject _objectBackground;
	public GameObject _objectEntry;
	
	private void OnEnable()
	{
		// The caution starts hidden so it only appears when a branch below sets its text.
		_objectCautionButton.SetActive(false);
		SetTitle();
		if(ArenaBattleInfoData.Info._modeOpen == 0)
		{
			_objectPrevSeasonRanker.SetActive(false);
			_objectCautionButton.SetActive(true);
			_objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(5023));
		}
		else
		{
			SetPrevSeasonRanker();
			//만약 진입 제한 스테이지보다 자신의 현재 캠페인 스테이지가 낮을 경우 진입할 수 없다고 알려줌.캠페인의 상태를 체크한다.
			int campaignType = 0;
			int campaignMode = 0;
			int arenaLimitStage = ArenaBattleInfoData.Info.GetArenaLimitCampaignStage();
			// Uses campaign type 0 and mode 0; because the test is <=, a stage number equal to the
			// limit still shows the caution.
			if(UserCampaignManager.GetStageNumber(campaignType, campaignMode) <= arenaLimitStage)
			{
				CampaignModeBattleBasic cpnBasic = CampaignModeData.Data(campaignType).GetCampaignBattleBasicByNumber(arenaLimitStage);
				if(cpnBasic != null)
				{
					int chapter = cpnBasic._chapterIndex;
					int stage	= CampaignModeData.Data(campaignType).GetChapterStageNumberByNumber(arenaLimitStage);
					// An int.MaxValue stage from the lookup falls back to a generic caution text
					// and skips the formatted one.
					if(stage == int.MaxValue)
					{
						_objectCautionButton.SetActive(true);
						_objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(1466));
						return;
					}
					
					string campaignName = string.Empty;
					if(campaignMode == 0) campaignName = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
					else campaignName = string.Format("[{0}]", LocalTextData.GetLocalText(1192));
					
					string sample = LocalTextData.GetLocalText(1467);
					// Example: chapter 3, stage 5 in mode 0 gives the bracketed mode label
					// followed by " 3-5"; that text replaces '@' and the season text replaces '$'.
					string stagez = string.Format("{2} {0}-{1}", chapter, stage, campaignName);
					sample = sample.Replace("$", CampaignModeData.Data(campaignType).GetSeasonLocalText());
					sample = sample.Replace("@", stagez);
					
					_objectCautionButton.SetActive(true);
					_objectCautionButton.SendMessage("SetText", sample);	
				}
			}
		}
	}
	
    public void OnClick()
    {
    	if(ArenaTournamentManager.GetOpenState() == ArenaTournamentOpenState.ATOS_OPEN_WEEK)
		{
			_objectPVPMenu.SetActive(false);
            _objectArenaTournamentWindow.SetActive(true);
		}
		else
		{
			// Outside the open week the swap to the arena window waits until the fade-in completes
			// and calls OnClickProcess.
			BlackScene.instance.SetFadeIn(OnClickProcess);
		}
    }
	
    private void OnClickProcess()
	{
		_objectPVPMenu.SetActive(false);
		_objectArenaWindow.SetActive(true);
	}
	
	private void SetPrevSeasonRanker()
	{
		string nickName = ArenaManager.GetPrevSeasonRanker();
		if(!string.IsNullOrEmpty(nickName))
		{
			_objectPrevSeasonRanker.SetActive(true);
			_objectPrevSeasonRanker.SendMessage("SetText", nickName);
		}
		else
		{
			_objectPrevSeasonRanker.SetActive(false);
		}
	}
	
	private void SetTitle()
	{
		ArenaTournamentBasicList basicList = ArenaTournamentData.GetArenaTournamentBasicList();
		// With no basic list, the titles, background and entry object keep their previous state.
		if(basicList != null)
		{
			ArenaTournamentOpenState openState = ArenaTournamentManager.GetOpenState();
			if(openState == ArenaTournamentOpenState.ATOS_OPEN_WEEK)
			{
				_objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(1883));
				_objectTitleUnder.SendMessage("SetText", LocalTextData.GetLocalText(1883));
				_objectSubTitle.SendMessage("SetText", LocalTextData.GetLocalText(1884));
				_objectBackground.SendMessage("ChangeSpriteByPath", basicList._tournamentEntryImagePath);
			}
			else
			{
				_objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(1352));
				_objectTitleUnder.SendMessage("SetText", LocalTextData.GetLocalText(1352));
				_objectSubTitle.SendMessage("SetText", LocalTextData.GetLocalText(2108));
				_objectBackground.SendMessage("ChangeSpriteByPath", basicList._arenaEntryImagePath);
			}
			
			// The entry object is shown only in the entry week, independent of the title branch
			// above.
			_objectEntry.SetActive(openState == ArenaTournamentOpenState.ATOS_ENTRY_WEEK);
		}
	}
}
