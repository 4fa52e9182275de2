using UnityEngine;

/// <summary>
/// Opens the lobby web page and refreshes the mail badge on close.
/// </summary>
public class LobbyButtonWebView : MonoBehaviour
{
	public GameObject		_objectIssue		= null;
	
	public void OnOpenEvent()
	{
		if ( WebViewManager.instance )
		{
			WebViewManager.instance.OnOpenEvent( GameDefaultData.Data.GetWebViewURL(), WebViewType.WVT_LOBBY_BUTTON );
			// Registers this object so the web view can send OnCloseWebView back to it.
			WebViewManager.instance.SetEventTrigger( this.gameObject );
			
			// 서브미션(우편함 읽기)
			MissionManager.CompleteMission( (int)MissionMainType.MMT_SUB, (int)MissionSubType.MST_SUB, 1 );
		}
	}

	/// <summary>
	/// Requests mail from the last known index so the mail count and badge are refreshed after the
	/// page.
	/// </summary>
	void OnCloseWebView()
	{
		// 우편함 이슈 & 메일 카운트 갱신
		// 우편함이 열려 있다가 닫히게 될때 갱신되는 것을 방지하기 위하여 갱신
		WebServerModule.instance.Request( new MailInvenRequest( MailManager.GetLastMailIndex(), null ) );
	}

	void SetIssueCount( int _count )
	{
		if( _objectIssue == null )
			return;

		_objectIssue.SetActive( _count > 0 );
	}	
}
