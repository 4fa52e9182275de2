/// <summary>
/// SELF_PVP is 0 and the members count up from it.
/// </summary>
public enum eWEEK_BOOST_SUCCESS_CONDITION
{
	SELF_PVP
}
