/*
 * Sets campaign stage progress to int.MaxValue when the object wakes.
 */
using UnityEngine;

public class CheatStoryMode : MonoBehaviour
{
	private void Awake()
	{
		UserCampaignManager.SetStageNumber(0, 0, int.MaxValue);
	}
}
