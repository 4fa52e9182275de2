/*
 * Sets up and handles a button that switches the quest window to another campaign season.
 * SetButton reads the season's chapter data and shows one of three states: a locked season with
 * limit text, an opened season with its title and clear/total count, or a stage requirement in
 * another checked season. The collider is enabled in the opened state and disabled in the other
 * two. A click fades in and then sends SetChangeSeason with the stored season type.
 */
using UnityEngine;

public class MainQuestSeasonChangeButton : MonoBehaviour
{
	public GameObject _objectQuestWindow;
	public GameObject _objectIcon;
	public GameObject _objectQuestCount;
	public GameObject _objectSeasonTitle;
	public GameObject _objectLimitText;

	/// <summary>
	/// Set only by SetButton once the season's data is found. Until then it holds the enum's
	/// default value.
	/// </summary>
	CampaignModeSeasonType	_changeSeasonType;

	public void OnClickChangeSeason()
	{
		BlackScene.instance.SetFadeIn( ProcessChangeSeason );
	}

	void ProcessChangeSeason()
	{
		_objectQuestWindow.SendMessage( "SetChangeSeason", (int)_changeSeasonType );
	}

	void SetButton( int _seasonType )
	{
		CampaignModeSeasonData modeData = CampaignModeData.Data( _seasonType );
		CampaignModeChapterBasicList basic = modeData.GetCampaignSeasonModeData();
		// Missing data leaves the previous display and stored season unchanged.
		if( basic == null )
		{
			return;
		}

		_changeSeasonType = (CampaignModeSeasonType)_seasonType;
		_objectIcon.SendMessage( "ChangeSpriteByPath", basic._mainQuestSeasonChangeIconPath );
		_objectLimitText.SetActive( false );
		_objectQuestCount.SetActive( false );
		_objectSeasonTitle.SetActive( false );

		// 0 marks a season that is not open. The limit text gets the season text in place of "@",
		// and the button stops taking input.
		if( basic._openCampaignSeason == 0 )
		{
			_objectLimitText.SetActive( true );
			_objectLimitText.SendMessage( "SetText", LocalTextData.GetLocalText( 6895 ).Replace( "@", basic.GetSeasonText() ) );
			gameObject.SendMessage( "SetColliderEnable", false );
			return;
		}

		int limitStageNumber = basic._campaignStageLimit;
		int checkSeasonType  = basic._checkSeasonType;

		// The season counts as open when the player's stage number in the check season is greater
		// than the limit. For example, with limit 20, stage 21 opens it and stage 20 does not.
		if( limitStageNumber < UserCampaignManager.GetStageNumber( basic._checkSeasonType, 0 ) )
		{
			// 시즌 열림
			_objectSeasonTitle.SetActive( true );
			_objectSeasonTitle.SendMessage( "SetText", basic.GetSeasonTitleText() );

			_objectQuestCount.SetActive( true );
			_objectQuestCount.SendMessage( "SetText", string.Format( "{0}/{1}",
						MissionManager.GetCurrentClearMainQuestCount( (CampaignModeSeasonType)_seasonType ),
						MissionManager.GetTotalMainQuestCount( (CampaignModeSeasonType)_seasonType ) ) );

			gameObject.SendMessage( "SetColliderEnable", true );
		}
		else
		{
			// 체크시즌에 제한을 걸어둔 시즌 확인
			CampaignModeSeasonData checkModeData = CampaignModeData.Data( checkSeasonType );
			CampaignModeChapterBasicList checkBasic = checkModeData.GetCampaignSeasonModeData();
			if( checkBasic == null )
			{
				// Returns with limit, count and title all hidden and the collider state left as
				// before.
				return;
			}

			// 제한을 걸어둔 스테이지 정보
			CampaignModeBattleBasic stageBasic = CampaignModeData.Data( checkSeasonType ).GetCampaignBattleBasicByNumber( limitStageNumber, false );

			// If no stage is found for the limit number, the limit text stays hidden and the
			// collider is left unchanged.
			if( stageBasic != null )
			{
				_objectLimitText.SetActive( true );

				string limitStageText = string.Empty;
				int chapter = stageBasic._chapterIndex;
				int stage = CampaignModeData.Data( checkSeasonType ).GetChapterStageNumberByNumber( limitStageNumber );
				// int.MaxValue marks a stage with no chapter-stage number. A fixed local text is
				// used instead of the chapter-stage form.
				if( stage == int.MaxValue )
				{
					limitStageText = LocalTextData.GetLocalText( 1466 );
				}
				else
				{
					// "@" becomes the check season's text and "#" becomes chapter-stage; for
					// example, chapter 3, stage 5 gives "3-5".
					limitStageText = LocalTextData.GetLocalText( 6894 ).Replace( "@", checkBasic.GetSeasonText() ).Replace( "#", string.Format( "{0}-{1}", chapter, stage ) );
				}
				
				_objectLimitText.SendMessage( "SetText", limitStageText );

				gameObject.SendMessage( "SetColliderEnable", false );
			}
		}
	}
}
