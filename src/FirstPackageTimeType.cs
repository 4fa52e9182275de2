/// <summary>
/// Two values, 0 and 1; NORMAL and FPTT_DEFAULT alias 0, and WARNING aliases 1.
/// </summary>
public enum FirstPackageTimeType
{
    FPTT_NORMAL,
    FPTT_WARNING,
    NORMAL = FPTT_NORMAL,
    WARNING = FPTT_WARNING,
    FPTT_DEFAULT = FPTT_NORMAL
}
