// Stands in for the UniWebView plug-in's helper: the screen size the web view lays itself out in.
using UnityEngine;

public static class UniWebViewHelper
{
	public static int screenWidth
	{
		get { return Screen.width; }
	}

	public static int screenHeight
	{
		get { return Screen.height; }
	}
}
