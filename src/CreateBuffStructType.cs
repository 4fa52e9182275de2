/// <summary>
/// CBST_SKILL is 0 and so the default; CBST_BUFF is 1.
/// </summary>
public enum CreateBuffStructType
{
    CBST_SKILL,
    CBST_BUFF
}
