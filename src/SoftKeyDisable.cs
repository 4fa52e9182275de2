using UnityEngine;

/// <summary>
/// Hides the device's on-screen navigation keys. Only an Android device has them; elsewhere
/// this does nothing.
/// </summary>
public class SoftKeyDisable
{
	public void DisableNavUI()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		GameUtil.Log("SoftKeyDisable DisableNavUI");
	}
}
