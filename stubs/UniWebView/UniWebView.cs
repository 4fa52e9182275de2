// Stands in for the UniWebView plug-in's web view component: a plain stand-in that keeps the URL,
// insets and settings it is given and shows nothing (there is no native web view here).
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public event LoadCompleteDelegate OnLoadComplete;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool backButtonEnable = true;

	/// <summary>
	/// No spinner is ever drawn here.
	/// </summary>
	public void SetShowSpinnerWhenLoading(bool _show)
	{
	}

	/// <summary>
	/// Nothing is loaded: there is no web view to load into, so the load is reported done at once.
	/// </summary>
	public void Load()
	{
		if(null != OnLoadComplete)
		{
			OnLoadComplete(this, true, null);
		}
	}

	public void Show(bool _fade, UniWebViewTransitionEdge _direction, float _duration)
	{
	}

	public void Hide(bool _fade, UniWebViewTransitionEdge _direction, float _duration)
	{
	}
}
