/// <summary>
/// BSS_TEXTSKIP is 0 and the members count up from it.
/// </summary>
public enum BattleScriptState
{
	BSS_TEXTSKIP,
	BSS_NEXTSTEP,
	BSS_CLOSE
}
