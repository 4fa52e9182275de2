/*
 * Starts a new ranking request on the list each time the window is enabled.
 */
using UnityEngine;

public class WorldBossTopRankingWindow : MonoBehaviour 
{
	public GameObject _objectItemList;

	private void OnEnable()
	{
		_objectItemList.SendMessage("Initialize");
	}
}
