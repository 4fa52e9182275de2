/// <summary>
/// Explicit values equal the grade in each name: 3, 6 and 9.
/// </summary>
public enum EquipUpgradeTargetGradeType
{
    EUTGOT_GRADE_3 = 3,
    EUTGOT_GRADE_6 = 6,
    EUTGOT_GRADE_9 = 9
}
