/*
 * Keeps itself visible only while the battle's speed button is unavailable.
 */
using UnityEngine;

public class ButtonRecord : MonoBehaviour {
	void OnEnable()
	{
		if (BattlePlayManager.IsSpeedButtonAvailable() == true)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
}
