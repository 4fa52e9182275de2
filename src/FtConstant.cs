/// <summary>
/// Float constants for easing curves.
/// </summary>
public static class FtConstant
{
	public const float HalfPI = (float)(System.Math.PI * 0.5);
}
