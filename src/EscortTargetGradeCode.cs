/// <summary>
/// Codes run backwards: grade 1 is 5 and grade 6 is 0, so each code equals 6 minus the grade.
/// </summary>
public enum EscortTargetGradeCode
{
    ETGC_GRADE_1 = 5,
    ETGC_GRADE_2 = 4,
    ETGC_GRADE_3 = 3,
    ETGC_GRADE_4 = 2,
    ETGC_GRADE_5 = 1,
    ETGC_GRADE_6 = 0
}
