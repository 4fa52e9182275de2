/// <summary>
/// Result of using a select-character box, with a single member valued one and no zero member.
/// </summary>
internal enum UseSelectCharBoxResult
{
	USCBR_NONE_ITEM = 1
}
