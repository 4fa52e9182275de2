/// <summary>
/// Grades F to S take 0 to 6, rising; MAX is 7.
/// </summary>
public enum EquipMainOptionGrade
{
    EMOG_F,
    EMOG_E,
    EMOG_D,
    EMOG_C,
    EMOG_B,
    EMOG_A,
    EMOG_S,
    MAX
}
