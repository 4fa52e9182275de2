/// <summary>
/// ABM_MODE1 is 0 and the members count up from it.
/// </summary>
public enum ArenaBattleMode
{
	ABM_MODE1
}
