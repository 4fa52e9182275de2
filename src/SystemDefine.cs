/// <summary>
/// DateTime ticks are 100 ns, so one second is ten million of them.
/// </summary>
public static class SystemDefine
{
	public const long SecondTicks = 10000000L;
}
