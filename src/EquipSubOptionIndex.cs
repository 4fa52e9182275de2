/// <summary>
/// Two main slots take 0 and 1, three sub slots take 2 to 4; MAX is 5.
/// </summary>
public enum EquipSubOptionIndex
{
    ESOI_MAIN1,
    ESOI_MAIN2,
    ESOI_SUB1,
    ESOI_SUB2,
    ESOI_SUB3,
    MAX
}
