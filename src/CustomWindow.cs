/// <summary>
/// Windows a guide topic can jump to; they are UIMoveTargetWindowsType values.
/// </summary>
public static class CustomWindow
{
	/// <summary>
	/// Each member holds a UIMoveTargetWindowsType value, so casting a member to that enum gives
	/// its target.
	/// </summary>
	public enum WindowType
	{
		WT_NONE = (int)UIMoveTargetWindowsType.NONE,
		WT_WORLD_AREA_INFO = (int)UIMoveTargetWindowsType.UTWT_ESCORT,
		WT_TERRITORIAL_WAR = (int)UIMoveTargetWindowsType.UTWT_TERRITORY,
		WT_GUILD_CREATE = (int)UIMoveTargetWindowsType.UTWT_GUILD,
		WT_NEW_STAR_DUEL_FIRST = (int)UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN,
		WT_PARTY_RAID = (int)UIMoveTargetWindowsType.UTWT_PARTY_RAID,
		/// <summary>
		/// The three campaign members target the season 2 lobby, battle and stage review windows,
		/// in that order.
		/// </summary>
		WT_CAMPAIGN = (int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY,
		WT_CAMPAIGN_HARD = (int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE,
		WT_CAMPAIGN_HELL = (int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_STAGE_REVIEW,
	}
}
