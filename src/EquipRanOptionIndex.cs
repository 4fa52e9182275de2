/// <summary>
/// Three slots, 0 to 2; MAX is 3, the slot count.
/// </summary>
public enum EquipRanOptionIndex
{
    EROI_RAN1,
    EROI_RAN2,
    EROI_RAN3,
    MAX
}
