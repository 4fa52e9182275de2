/*
 * Throttles the web event issue check. A request that arrives within three seconds of the last
 * accepted one is dropped. Otherwise a coroutine waits and then sends WebEventIssueRequest. When
 * that request completes, the count last stored by SetIssueCount is sent to the web view button if
 * the button is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WebViewEventIssue : MonoBehaviour
{
	private static WebViewEventIssue				s_instance							= null;

	public static WebViewEventIssue					instance							{ get { if(null == s_instance) { s_instance = FindObjectOfType(typeof(WebViewEventIssue)) as WebViewEventIssue; } return s_instance; } }

	public GameObject								_objectWebViewButton				= null;

	private long									_requestIssueCheckTicks				= 0;
	private int										_issueCount							= 0;
	private float									_requestIssueCheckSeconds			= 3.0f;

	void OnDisable()
	{
		StopAllCoroutines();
		// Because the timestamp is reset to zero, the first request after re-enabling goes through
		// at once.
		_requestIssueCheckTicks = 0;
		s_instance = null;
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}


	public void RequestIssueCheck()
	{
		if(_requestIssueCheckTicks > 0)
		{
			// A tick is 100 ns, so dividing by 10,000,000 gives seconds, and the int cast
			// truncates them. For example, 3.4 s elapsed becomes 3, which is not below 3, so the
			// request is accepted.
			float _second = System.Math.Max(0, (int)((System.DateTime.Now.Ticks - _requestIssueCheckTicks) / 10000000.0f ));
			if(_requestIssueCheckSeconds > _second) 
				return;
		}
		
		_requestIssueCheckTicks = System.DateTime.Now.Ticks;

		StopAllCoroutines();
		// The wait is 2.5 s, so the server request goes out just before the 3 s window reopens.
		// Restarting the coroutines cancels any request still waiting.
		StartCoroutine("ProcessIssue", _requestIssueCheckSeconds - 0.5f);

	}
	
	
	private IEnumerator ProcessIssue(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);

		WebServerModule.instance.Request( new WebEventIssueRequest(OnCompleteIssue) );
	}

	private void OnCompleteIssue()
	{
		if(null == _objectWebViewButton)
			return;

		if( ! _objectWebViewButton.activeInHierarchy )
			return;

		_objectWebViewButton.SendMessage("SetIssueCount", _issueCount);

	}
	
	public void SetIssueCount(int _count)
	{
		_issueCount = _count;
	}
}
