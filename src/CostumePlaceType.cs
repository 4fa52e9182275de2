/// <summary>
/// CPT_NONE is 0 and so the default; CPT_COSTUMESHOP is 1.
/// </summary>
public enum CostumePlaceType
{
    CPT_NONE,
    CPT_COSTUMESHOP
}
