/// <summary>
/// One index, FPI_FIRST at 0, which is also the default.
/// </summary>
public enum FreePackageIndex
{
    FPI_FIRST
}
