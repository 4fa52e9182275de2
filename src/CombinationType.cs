/// <summary>
/// NONE is 0 and so the default; CT_EVENT is 1.
/// </summary>
public enum CombinationType
{
    NONE,
    CT_EVENT
}
