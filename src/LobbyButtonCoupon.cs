/*
 * Opens the coupon page in the web view with this object set as its event target. When the view
 * closes, it requests the mail inventory starting from the last known mail index.
 */
using UnityEngine;

public class LobbyButtonCoupon : MonoBehaviour 
{
	public void OnOpenEvent()
	{
		if(WebViewManager.instance)
		{
			WebViewManager.instance.OnOpenEvent(GameDefaultData.Data.GetCouponURL(), WebViewType.WVT_NORMAL);
			WebViewManager.instance.SetEventTrigger(gameObject);
		}
	}
	
	void OnCloseWebView()
	{
      WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex(), null)); //메일 갯수도 알아와야해서 (메일리스트는 열람됐을때만 세팅됨)
	}
}
