/// <summary>
/// CSI_SLOT1 is 0 and the members count up from it.
/// </summary>
public enum CharSlotIndex
{
	CSI_SLOT1,
	CSI_SLOT2,
	CSI_SLOT3
}
