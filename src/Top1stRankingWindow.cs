/*
 * Shows the first-place ranking for one mode. Set1stWindow, reached by message from the button,
 * stores the mode, sets the title and help text and hides both panels. It then either uses
 * rankings that ModeTopRankingManager already holds or requests them from the web server, with
 * OnCompleteRequest as the callback that shows and initializes the grid. Every later step reads
 * _type, so it must be set first.
 */
using UnityEngine;

public class Top1stRankingWindow : MonoBehaviour {
	public GameObject _objectTitle;
	public GameObject _objectHelpText;
	public GameObject _objectRankingGrid;
	public GameObject _objectEmptyRanking;
	
	private TopRankingModeType _type = TopRankingModeType.MAX;
		
	private void OnDisable() 
	{
		// The grid and empty panels are hidden only while IsNotChangeLevel is true.
		if(!LoadingManager.IsNotChangeLevel()){
			return;
		}
		_objectRankingGrid.SetActive(false);
		
		_objectEmptyRanking.SetActive(false);
	}
			
	private void Set1stWindow(TopRankingModeType _type)
	{
		this._type = _type;
		
		SetText();
		
		_objectRankingGrid.SetActive(false);
		_objectEmptyRanking.SetActive(false);
		
		// For a type outside the four cases, including MAX, no request is sent and the grid stays
		// hidden.
		if(!ModeTopRankingManager.IsModeTop1stRankingDictionary( (int)_type ))
		{
			switch(_type)
			{
			case TopRankingModeType.TRMT_RANK_DUEL:
				WebServerModule.instance.Request( new DuelRankingTopListRequest( new WebRequestBasic.RequestCompleteDelegate( OnCompleteRequest ) ) );
				break;
			case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
				WebServerModule.instance.Request( new NewStarDuelRankingTopListRequest( new WebRequestBasic.RequestCompleteDelegate( OnCompleteRequest ) ) );	
				break;
			case TopRankingModeType.TRMT_RANK_GUILD_WAR:
				WebServerModule.instance.Request( new GuildWarRankingTopListRequest( new WebRequestBasic.RequestCompleteDelegate( OnCompleteRequest ) ) );
				break;
			case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
				WebServerModule.instance.Request( new ArenaRankingTopListRequest( new WebRequestBasic.RequestCompleteDelegate( OnCompleteRequest ) ) );
				break;
			}
		}
		else
		{
			// When data is already cached, the request is skipped and the completion step runs at
			// once, so both paths end in the same grid setup.
			OnCompleteRequest();		
		}
	}
	
	private void OnCompleteRequest()
	{
		_objectRankingGrid.SetActive(true);
		_objectRankingGrid.SendMessage("OnInit1stGrid" , _type);		
	}
	
	
	private void SetText()
	{
		// The help text is shown for every type, but a type outside the cases keeps the previous
		// title and help strings.
		_objectHelpText.SetActive(true);
		
		switch(_type)
		{
		case TopRankingModeType.TRMT_RANK_DUEL:
		case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
			_objectTitle.SendMessage( "SetText" , LocalTextData.GetLocalText( 1968 ) );//듀얼 1위 견적
			_objectHelpText.SendMessage( "SetText" , LocalTextData.GetLocalText( 1969 ) );//길드전 리본위치 부분이 상영됩니다.
			break;
		case TopRankingModeType.TRMT_RANK_GUILD_WAR:
			_objectTitle.SendMessage( "SetText" , LocalTextData.GetLocalText( 1974 ) );
			_objectHelpText.SendMessage( "SetText" , LocalTextData.GetLocalText( 1969 ) );//길드전 리본위치 부분이 상영됩니다.
			break;
		case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
			_objectTitle.SendMessage( "SetText" , LocalTextData.GetLocalText( 1979 ) );
			_objectHelpText.SendMessage( "SetText" , LocalTextData.GetLocalText( 1980 ) );//최근 우승한 3개의 리본이 상영됩니다.
			break;
		}				
	}
	
	private void SetEmptyRankingList(bool _isEnable)
	{
		_objectEmptyRanking.SetActive(_isEnable);
		if(_isEnable)
		{
			_objectEmptyRanking.SendMessage( "SetText" , GetEmptyText() );
		}
		
		// The empty panel and the grid always end up in opposite states.
		_objectRankingGrid.SetActive(!_isEnable);
	}
	
	private string GetEmptyText()
	{		
		switch(_type)
		{
		case TopRankingModeType.TRMT_RANK_DUEL: return LocalTextData.GetLocalText( 483 );
		case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL: return LocalTextData.GetLocalText( 484 );
		case TopRankingModeType.TRMT_RANK_GUILD_WAR: return LocalTextData.GetLocalText( 485 );
		case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT: return LocalTextData.GetLocalText( 486 );
		}
		
		// Fallback for types that have no localized empty message.
		return "Empty";
	}
}
