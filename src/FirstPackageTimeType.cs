/// <summary>
/// FPTT_NORMAL is 0 and the default.
/// </summary>
public enum FirstPackageTimeType
{
    FPTT_NORMAL,
    FPTT_WARNING
}
