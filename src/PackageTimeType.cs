/// <summary>
/// Remaining-time looks of a package button, as FirstPackageTimeType: normal 0 (also DEFAULT),
/// warning 1, then hurry.
/// </summary>
public enum PackageTimeType
{
	PTT_NORMAL = 0,
	PTT_DEFAULT = PTT_NORMAL,
	NORMAL = PTT_NORMAL,
	PTT_WARNING = 1,
	WARNING = PTT_WARNING,
	PTT_HURRY = 2
}
