/*
 * Tab content for group rewards: selecting shows the panel and sends Initialize to the grid, while
 * unselecting only hides the panel.
 */
using UnityEngine;

public class WorldBossGroupRewardContain : MonoBehaviour 
{
	public GameObject _objectPanel = null;
	public GameObject _objectGrid = null;

	private void SelectWindow()
	{
		_objectPanel.SetActive(true);
		_objectGrid.SendMessage("Initialize");
	}

	private void UnSelectWindow()
	{
		_objectPanel.SetActive(false);
	}
}
