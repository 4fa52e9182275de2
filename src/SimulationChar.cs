/*
 * On start, totals damage over a set number of hits, where the critical rate is a 0-to-1 chance
 * and the effect is a multiplier added on top, then logs the total.
 */
using UnityEngine;

public class SimulationChar : MonoBehaviour
{
	public float _damage;
	public float _criticalRate;
	public float _criticalEffect;
	public int _loopCount;

	void Start ()
	{
		float totalDamage = 0.0f;

		for (int i = 0; i < _loopCount; i++)
		{
			float randomValue = GameUtil.GetRandomRange(0, 10000) / 10000.0f;
		 
			if (randomValue < _criticalRate)
			{
				totalDamage += _damage + _damage * _criticalEffect;
			}
			else
			{
				totalDamage += _damage;
			}
		}

		GameUtil.Log("TotalDamage : " + totalDamage);
	}
}
