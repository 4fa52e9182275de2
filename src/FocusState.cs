/// <summary>
/// FS_TEXTSKIP is 0 and so the default; FS_NEXTSTEP is 1.
/// </summary>
public enum FocusState
{
    FS_TEXTSKIP,
    FS_NEXTSTEP
}
