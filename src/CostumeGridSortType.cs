/// <summary>
/// CGST_ARRAY is 0 and so the default; CGST_KEEP is 1.
/// </summary>
public enum CostumeGridSortType
{
    CGST_ARRAY,
    CGST_KEEP
}
