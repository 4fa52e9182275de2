/// <summary>
/// Server result codes: GPRT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarPrevResultType
{
	GPRT_OK = 0,
	GPRT_NOT_EXIST = 1
}
