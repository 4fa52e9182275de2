/// <summary>
/// AFAT_PVE is 0 and the members count up from it.
/// </summary>
public enum AutoFormationArrayType
{
	AFAT_PVE
}
