/// <summary>
/// Server result codes: CERT_SUCCESS is 0 and the errors count from 1, in the order the request
/// handles them.
/// </summary>
public enum ChangeEquipmentResultType
{
	CERT_SUCCESS = 0,
	CERT_SAME_CHAR_NAME_IS_ALREADY_MOUNTED = 1,
	CERT_SAME_RUNE_TYPE_IS_ALREADY_MOUNTED = 2,
	CERT_SAME_SETID_IS_ALREADY_MOUNTED = 3
}
