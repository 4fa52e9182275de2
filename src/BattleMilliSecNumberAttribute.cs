/// <summary>
/// Named numbers used by the battle turn code.
/// </summary>
public static class BattleMilliSecNumberAttribute
{
	public const int _NUMBER_0 = 0;
}
