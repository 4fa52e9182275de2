/// <summary>
/// Values of the costume rows' _salesType, the field that CostumeSellType also reads. CST_EVENT is
/// CostumeSellType.CST_NOMAL (1), a costume on sale that a festival event may put on a timer.
/// CST_LEVELUP is kept apart from 0 by CostumeData (0, CostumeSellType.CST_NONE, is a look that no
/// shop sells and that the character's list counts), so it follows CostumeSellType's last (9).
/// </summary>
public enum CostumeSalesType
{
	CST_LEVELUP = 9,
	CST_EVENT = 1
}
