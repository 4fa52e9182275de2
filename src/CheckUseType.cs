/// <summary>
/// Two states by order: NONE is 0, the default, and USE is 1.
/// </summary>
internal enum CheckUseType
{
    NONE,
    USE
}
