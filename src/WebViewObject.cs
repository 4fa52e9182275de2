/*
 * The buttons of the web view container forward to WebViewManager. The day re-popup button first
 * records a dismissal for today for the current event, then closes. WebViewManager sets up the
 * container through SetBackground and SetDayRePopupButton messages.
 */
using UnityEngine;


public class WebViewObject : MonoBehaviour
{
	public GameObject		_objectDayRePopupCheckButton				= null;
	public GameObject[]		_objectBackgroundArray						= null; // WebViewType 에 따라 백그라운드 활성화 및 비활성화를 결정

	public void OnClickClose()
	{
		if ( null != WebViewManager.instance )
		{
			WebViewManager.instance.OnCloseWebView();
		}
	}
	public void OnClickDayRePopupCheck()
	{
		if ( null != WebViewManager.instance )
		{
			WebViewManager.instance.SetDayRePopupCheck();
			WebViewManager.instance.OnCloseWebView();
		}
	}

	private void SetDayRePopupButton(bool _isSet)
	{
		if(null != _objectDayRePopupCheckButton)
		{
			_objectDayRePopupCheckButton.SetActive( _isSet );
		}
	}
	
	private void SetBackground(int _webViewType)
	{
		for(int i = 0; i < _objectBackgroundArray.Length; ++i)
		{
			// Only the background whose index equals the WebViewType value is active; all the
			// others are turned off.
			_objectBackgroundArray[i].SetActive(_webViewType == i);
		}
	}
}
