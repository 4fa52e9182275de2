/*
 * Estimates the mean damage per hit from base stats plus equipment bonuses over a set number of
 * random rolls, and shows it on a label.
 */
using UnityEngine;

public class EquipmentSimulation : MonoBehaviour
{
    public float _equipmentDamage;
    public float _equipmentCritical;
    public float _equipmentCriticalEffect;

    public float _defaultDamage = 123.2f;
    public float _defaultCritical = 10.11f;
    public float _defaultCriticalEffect = 51.22f;
    public int _simulationLoop = 100;

    public UILabel _labelResult;

    public void OnSimulation()
    {
        float magic = 0.0f;

        for (int i = 0; i < _simulationLoop; i++)
        {
            magic += _defaultDamage + _equipmentDamage;

            // Critical chance is a percent; a roll at or under it adds damage times the effect
            // percent, for example 123.2 * 51.22% ≈ 63.1 extra.
            if (GameUtil.GetRandomRange(0, 100) <= _defaultCritical + _equipmentCritical)
            {
                magic += ((_defaultDamage + _equipmentDamage) * (_defaultCriticalEffect + _equipmentCriticalEffect) * 0.01f);
            }
        }

        magic /= _simulationLoop;

        _labelResult.text = string.Format("{0:n0}", magic);
    }
}
