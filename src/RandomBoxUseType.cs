/// <summary>
/// A box's _randomBoxUseType: RBUT_SELECT is 1, the box that hands over its drop resource (the
/// archive's confirmation and the "used" message of ItemInvenRandomBoxUse, which reads 1); 0 is
/// RandomBoxType.RBT_BUY, the plain box that mail's receive-all takes.
/// </summary>
public enum RandomBoxUseType
{
	RBUT_SELECT = 1
}
