/// <summary>
/// GDT_NONE is 0 and the members count up from it.
/// </summary>
public enum GoodsDisplayType
{
	GDT_NONE,
	GDT_DMINUSOCTO,
	GDT_SIXDEVILSTAR
}
