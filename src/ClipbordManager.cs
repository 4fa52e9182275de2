/*
 * Copies a string to the Android clipboard as plain text labelled "simple text". The clipboard
 * work is posted to the activity's UI thread through runOnUiThread, and the lambda captures the
 * activity and the string.
 */
using UnityEngine;

public static class ClipbordManager 
{
	public static void AddClipboad(string _str)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject clipboard = currentActivity.Call<AndroidJavaObject>("getSystemService", new object[] { "clipboard" });
			AndroidJavaClass ClipData = new AndroidJavaClass("android.content.ClipData");
			AndroidJavaObject clip = ClipData.CallStatic<AndroidJavaObject>("newPlainText", new object[] { "simple text", _str });
			clipboard.Call("setPrimaryClip", new object[] { clip });
		}));
	}
}
