/// <summary>
/// The legend goods' display types that LegendSoulItemSelectWindow.SetData compares with the goods' _displayType: the soul
/// item shop opens that window only for GDT_DMINUSOCTO (1) and GDT_SIXDEVILSTAR (2) goods, so the members take those
/// values, in that order.
/// </summary>
public enum SoulItemDisplayType
{
	SIDT_FIXED_S3 = 1,
	SIDT_FIXED_S5 = 2
}
