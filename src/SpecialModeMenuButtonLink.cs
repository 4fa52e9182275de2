/*
 * Drives one menu button that opens the special mode window for its mode type. On enable it hides
 * the caution and shows any background repeat battle status. It then compares the player's
 * campaign stage with the mode's lowest required stage and shows either a reward character sprite
 * or a caution. A click fades to black, and only in the fade callback are the mode and tab stored
 * in SpecialModeManager, the window opened and the menu hidden.
 */
using UnityEngine;
using System.Text;

public class SpecialModeMenuButtonLink : MonoBehaviour 
{
	public GameObject	_objectSpecialModeWindow		= null;

	public GameObject	_objectMenuParent				= null;

	public GameObject	_objectBackgroundBattleInfo		= null;

	public SpecialModeType _type;
	public GameObject		_objectCharSprite			= null;
	public GameObject	_objectCautionButton			= null;

	public IssueType[] _issueType;

	void OnEnable()
	{
		_objectCautionButton.SetActive(false);

		CheckBackgroundBattleInfo();
		
		int userType = 0;
		int userPartyType = 0;
		
		int stageNumber = SpecialModeData.GetSpecialModeMinLimitCampaignStage(_type);
		
		// The comparison is strict, so a player sitting exactly on the required stage still sees
		// the locked caution.
		if(stageNumber < UserCampaignManager.GetStageNumber(userType, userPartyType))
		{
			// An unlocked event mode with no running dungeon event shows a caution instead and
			// skips the sprite.
			if(_type == SpecialModeType.SMT_EVENT && EventDateManager.GetEventCountByEventType(ObjectEvent.TYPE.DUNGEON) == 0)
			{
				_objectCautionButton.SetActive(true);					
				_objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(1466));		
				return;
			}

			if(_objectCharSprite != null)
			{
				int lowIndex = EventDateManager.GetEventLowIndexByDungeon();
				
				string path = SpecialModeData.GetEventModeCharRewardPathByIndex(lowIndex);						
				
				_objectCharSprite.SetActive(true);
				_objectCharSprite.SendMessage("ChangeSpriteByPath", path);
			}
		}
		else
		{						
			CampaignModeBattleBasic basic = CampaignModeData.Data(userType).GetCampaignBattleBasicByNumber(stageNumber);
			
			// When no campaign data exists for the required stage, only the generic caution is
			// shown, without a chapter-stage.
			if(basic != null)
			{
				int chapter = basic._chapterIndex;
				int stage = CampaignModeData.Data(userType).GetChapterStageNumberByNumber(stageNumber);
				
				// The caution text fills $ with the season text and @ with a bracketed party label
				// followed by chapter-stage.
				StringBuilder sb = new StringBuilder();			
				sb.Append(LocalTextData.GetLocalText(1467));				
				sb = sb.Replace("$", CampaignModeData.Data(userType).GetSeasonLocalText());				
				
				string type = string.Empty;
				if(userPartyType == 0)
					type = "[" + LocalTextData.GetLocalText(1191) + "]";
				else
					type = "[" + LocalTextData.GetLocalText(1192) + "]";
				
				sb = sb.Replace("@",  type +" " +chapter + "-" + stage);		
				
				_objectCautionButton.SetActive(true);
				_objectCautionButton.SendMessage("SetText", sb.ToString());
				
				if(_objectCharSprite != null)
				{
					
					int lowIndex = EventDateManager.GetEventLowIndexByDungeon();
					
					string path = SpecialModeData.GetEventModeCharRewardPathByIndex(lowIndex);
					
					if(string.IsNullOrEmpty(path) == false)
					{					
						_objectCharSprite.SetActive(true);
						_objectCharSprite.SendMessage("ChangeSpriteByPath", path);
					}
				}
				
			}
			else
			{			
				_objectCautionButton.SetActive(true);					
				_objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(1466));					
			}
		}
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public void OnClick()
	{					
		// The menu switch runs as the fade's callback, so the window appears only once the screen
		// is covered.
		BlackScene.instance.SetFadeIn(OnClickProcess);
	}
	
	void OnClickProcess()
	{
		// Growth opens on today's week tab, event on its configured default tab, and every other
		// type on tab 0.
		int tabIndex = 0;
		
		if(_type == SpecialModeType.SMT_GROWTH)
		{
			tabIndex = GlobalDateManager.GetTodayWeek();		
		}
		else if(_type == SpecialModeType.SMT_EVENT)
		{
			tabIndex = SpecialModeData.GetEventModeDefaultTabIndex();			
		}
		
		// Mode and tab must be set before SetSpecialModeWindowData is sent, because the list's
		// handler of that name reads both from SpecialModeManager.
		SpecialModeManager.SetCurrentModeType(_type);
		SpecialModeManager.SetCurrentTabIndex(tabIndex);		
				
		_objectSpecialModeWindow.SetActive(true);
		_objectSpecialModeWindow.SendMessage("SetSpecialModeWindowData");		
		_objectSpecialModeWindow.SendMessage("SetIssueType", _issueType);	
		
		_objectMenuParent.SetActive(false);
	}

	void CheckBackgroundBattleInfo() 
	{
		_objectBackgroundBattleInfo.SetActive(false);

		int 					battleModeIndex = 0;

		// Each known mode type maps to a repeat battle mode index. Any other type, or a mode with
		// no repeat data, leaves the info object hidden.
		switch(_type) 
		{
		case SpecialModeType.SMT_RUNE:		battleModeIndex = 10; break;
		case SpecialModeType.SMT_EVENT:		battleModeIndex = 11; break;
		case SpecialModeType.SMT_GROWTH:	battleModeIndex = 9; break;
		default: return;
		}

		BackgroundBattleRepeatData 	tempData = BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode(battleModeIndex);

		if(tempData == null) 
		{
			return;
		}

		_objectBackgroundBattleInfo.SetActive(true);
		_objectBackgroundBattleInfo.SendMessage("SetBackgroundBattleState", tempData);
	}
}
