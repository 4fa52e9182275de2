/// <summary>
/// EGIA_TARGET is 0 and EGIA_PARSING 1; MAX is 2, the count of members before it.
/// </summary>
public enum EquipGrowthupIconArray
{
    EGIA_TARGET,
    EGIA_PARSING,
    MAX
}
