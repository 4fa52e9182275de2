/// <summary>
/// NOT_SUPPORTED is -1 and IMMEDIATELY is 0, so the default value is IMMEDIATELY.
/// </summary>
public enum GameSecessionType
{
    NOT_SUPPORTED = -1,
    IMMEDIATELY = 0
}
