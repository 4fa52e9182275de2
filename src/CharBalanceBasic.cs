/// <summary>
/// Plain data record of per-type balance values for damage, support, health, dodge, critical hits
/// and damage reduction.
/// </summary>
public class CharBalanceBasic
{
	public int _type;

	public float _damageValue;

	public float _supportValue;

	public float _health;

	public float _dodgeRate;

	public float _criticalRate;

	public float _criticalEffectRate;

	public float _damageReduce;
}
