/// <summary>
/// FD_LEFT is 0 and so the default; FD_RIGHT is 1.
/// </summary>
public enum FogDirection
{
    FD_LEFT,
    FD_RIGHT
}
