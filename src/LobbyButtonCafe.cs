/*
 * Hands the open event straight to the plugin manager's home call, with no checks of its own.
 */
using UnityEngine;

public class LobbyButtonCafe : MonoBehaviour
{
	public void OnOpenEvent()
	{
		BrowndustPluginManager.Instance.BrownDustHome ();
	}
}
