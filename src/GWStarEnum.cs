/// <summary>
/// Three star kinds, 0 to 2; Max is 3, the count of members before it.
/// </summary>
public enum GWStarEnum
{
    GWS_Clear,
    GWS_Ko,
    GWS_Turn,
    Max
}
