/// <summary>
/// VMMT_DLC_01 is 0 and the members count up from it.
/// </summary>
public enum VersusModeMapType
{
	VMMT_DLC_01
}
