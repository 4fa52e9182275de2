/// <summary>
/// No member is named by the callers; values come from the data.
/// </summary>
public enum BattleMapType
{
}
