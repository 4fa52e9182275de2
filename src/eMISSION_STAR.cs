/// <summary>
/// MS_2STAR is 0 and the members count up from it.
/// </summary>
public enum eMISSION_STAR
{
	MS_2STAR,
	MS_3STAR
}
