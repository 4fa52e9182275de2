/// <summary>
/// Festival package types (FestivalPackageType) of a package line.
/// </summary>
public static class PackageLineType
{
	public const int EVENTLINE = (int)FestivalPackageType.FPT_EVENT_1;
}
