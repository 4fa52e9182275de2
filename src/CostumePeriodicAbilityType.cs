/// <summary>
/// Buff resource types of UseItemInvenManager.GetBuffCount: 3 is the experience buff, as
/// GetBuffCount(3) and GetEventCountByEventType(3, 1) count it beside the same lines.
/// </summary>
public static class CostumePeriodicAbilityType
{
	public const int CPAT_MONEY_BOOST = 3;
}
