/// <summary>
/// Constants of battle play.
/// </summary>
public static class BattlePlayBasic
{
	/// <summary>
	/// Map numbers sent to DeckBatchManager.SetBattleMap, which reads them as DeckBatchType.
	/// </summary>
	public static class BattleMapType
	{
		public const int GUILD_WAR = (int)DeckBatchType.DBT_GUILDWAR;
	}
}
