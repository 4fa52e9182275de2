/*
 * Handles a guild lobby button that opens either a guild tab window or the guild-war top ranking
 * window. While the player's campaign stage is at or below the guild creation limit, non-ranking
 * tabs stay locked: OnEnable shows the key object, and a click only shows a message naming the
 * stage to clear. Otherwise a click requests the owner's guild info and opens the tab window in
 * the callback, while the ranking tab fetches rankings only when GuildWarManager reports a sync is
 * needed.
 */
using UnityEngine;

public class LobbyButtonGuild : MonoBehaviour {
	public bool				_isTab;
	public int				_tabIndex;
	public GameObject		_objectTabWindow;
	public string			_callFunction;
	public GameObject		_obectKey;

	private GameObject		_objectTopRankingWindow;
	/// <summary>
	/// Tab index that sends a click down the ranking window path instead of the guild tab path.
	/// </summary>
	private int				_topRankWindow = 1;
	private string			_stringTopRankingWindow = "TopRankingWindow - Modal";

	void OnEnable() {
		if( _tabIndex != _topRankWindow ) {
			if( UserCampaignManager.GetStageNumber( 0, 0 ) <= UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage ) {
				_obectKey.SetActive( true );
			}else {
				_obectKey.SetActive( false );
			}
		}else {
			_obectKey.SetActive( false );
		}
	}

	void OnClick() {
		if( _tabIndex != _topRankWindow ) {
			if( UserCampaignManager.GetStageNumber( 0, 0 ) <= UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage ) {
				int stageNumber = UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage;
				CampaignModeBattleBasic basic = CampaignModeData.Data( 0 ).GetCampaignBattleBasicByNumber( stageNumber, false );

				int chapterIndex = basic._chapterIndex;
				int stageIndex = CampaignModeData.Data( 0 ).GetChapterStageNumberByNumber( stageNumber );
				string localText = LocalTextData.GetLocalText( 1495 );
				// For chapter 2, stage 5 this gives "2-5", which replaces "@" in the message while
				// "$" takes the season text.
				string sBasictText =  chapterIndex + "-" + stageIndex ;

				localText = localText.Replace( "$", CampaignModeData.Data( 0 ).GetSeasonLocalText() );
				localText = localText.Replace( "@", sBasictText );
				_obectKey.SetActive( true );
				if( FindObjectManager.instance != null ) {
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( localText, null, MsgBoxType.MSG_BASE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,"GUI1*textbar_char1" ) ) ; 
				}
			}else {
				if( _objectTabWindow == null ) {
					return;
				}
				_obectKey.SetActive( false );


				// 모듈 요청	
				WebServerModule.instance.Request( new OwnerGuildInfoRequest( ReciveGuildInfo ) );
			}
		}else {
			OnRequestTopRankingByGuild();
		}
	}

	void ReciveGuildInfo() {
		_objectTabWindow.SetActive( true );

		// An empty _callFunction skips the extra message, so the window is only activated and, for
		// tabs, told which tab to select.
		if( _callFunction != string.Empty ) {
			_objectTabWindow.SendMessage (_callFunction);
		}
		
		if( _isTab == true ) {
			_objectTabWindow.SendMessage( "SelectTabIndex", _tabIndex );
		}
	}

	void OnRequestTopRankingByGuild() {
		// The ranking window is looked up by name once and cached for later clicks; if it can't be
		// found, nothing opens.
		if( _objectTopRankingWindow == null ) {
			if( FindObjectManager.instance ) {
				_objectTopRankingWindow = FindObjectManager.instance.GetObject( _stringTopRankingWindow );
			}
		}
		
		if( _objectTopRankingWindow == null ) {
			return;
		}
		
		if( GuildWarManager.IsTotalGuildRankingSync() ) {
			WebServerModule.instance.Request( new GuildwarRankingListRequest( OnCompleteGuildTopRankingListByTopWindow ) );
		}else {
			OnCompleteGuildTopRankingListByTopWindow();
		}
	}
	
	void OnCompleteGuildTopRankingListByTopWindow() {
		_objectTopRankingWindow.SetActive( true );
		_objectTopRankingWindow.SendMessage( "OpenTopRankingWindow", TopRankingModeType.TRMT_RANK_GUILD_WAR );
	}
}
