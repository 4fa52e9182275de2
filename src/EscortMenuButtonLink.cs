/*
 * Controls the escort entry button. When enabled, it shows either a caution button naming the
 * campaign stage that must be cleared, or the enter button. A click first loads escort data from
 * the server if none is loaded, then fades out and swaps the challenge menu for the escort window.
 */
using UnityEngine;

public class EscortMenuButtonLink : MonoBehaviour
{
	public GameObject _objectCallengeMenu = null;
	public GameObject _objectEscortWindow = null;
	
	public GameObject _objectCautionButton = null;
	public GameObject _objectEnterButton = null;




	private void OnEnable()
	{
		_objectCautionButton.SetActive( false );
		_objectEnterButton.SetActive( false );
		
		
		int _SeasonType = 0;
		int _StateType = 0;
		

		// Season and state type are both queried as 0.
		int _campaignStage = UserCampaignManager.GetStageNumber( _SeasonType, _StateType );



		// Entry stays locked while the player's stage number is not above the configured limit.
		if( _campaignStage <= EscortBattleInfoData.Info._escortPlayLimitCampaignStage )
		{
			
			int _limitCampaignNumber = EscortBattleInfoData.Info._escortPlayLimitCampaignStage;
							
			CampaignModeBattleBasic _campaignBattleBasic = CampaignModeData.Data( _SeasonType ).GetCampaignBattleBasicByNumber( _limitCampaignNumber, false );
			

			int _requestChapter = _campaignBattleBasic._chapterIndex;
			int _requestStage = CampaignModeData.Data( _SeasonType ).GetChapterStageNumberByNumber( _limitCampaignNumber );
			
			
			
			// int.MaxValue is treated as a failed chapter-stage lookup, and a generic caution text
			// is shown.
			if( _requestStage == int.MaxValue )
			{
				_objectCautionButton.SetActive( true );
				_objectCautionButton.SendMessage( "SetText", LocalTextData.GetLocalText( 1466 ) );
				return;
			}
			

			string _stateTypeLoc = string.Empty; 
				
			if( _StateType == 0 )
			{
				_stateTypeLoc = string.Format( "[{0}]", LocalTextData.GetLocalText( 1191 ) );
			}

			else
			{
				_stateTypeLoc = string.Format( "[{0}]", LocalTextData.GetLocalText( 1192 ) );;
			}
			
			
			
			string _localChapterStageStr = LocalTextData.GetLocalText( 1467 );
			// Builds "[state] chapter-stage", such as "[..] 3-5". In the template, "$" becomes the
			// season text and "@" becomes this string.
			string _localChapterStageStrTemp = string.Format( "{2} {0}-{1}", _requestChapter, _requestStage, _stateTypeLoc );
	
			_localChapterStageStr = _localChapterStageStr.Replace( "$", CampaignModeData.Data( _SeasonType ).GetSeasonLocalText() );
			_localChapterStageStr = _localChapterStageStr.Replace( "@", _localChapterStageStrTemp );
			
			
			_objectCautionButton.SetActive( true );
			_objectCautionButton.SendMessage( "SetText", _localChapterStageStr );
		}
		
		
		else
		{
			_objectEnterButton.SetActive( true );
		}
	}




	public void OnClick()
	{
		// A create value of 0 is taken to mean no escort data is loaded. The request's completion
		// then calls CompleteClick.
		if( EscortBattleManager.GetCreateValue() == 0 )
			WebServerModule.instance.Request( new EscortBattleDataRequest( new WebRequestBasic.RequestCompleteDelegate( CompleteClick ) ) );
		else CompleteClick();
			
	}
	
	
	
	
	private void CompleteClick()
	{
		// The menu swap happens in the fade callback, behind the black screen.
		BlackScene.instance.SetFadeIn( new BlackScene.FadeCompleteDelegate( OnClickProcess ) );
	}


	private void OnClickProcess()
	{
		_objectCallengeMenu.SetActive( false );
		_objectEscortWindow.SetActive( true );
	}
}
