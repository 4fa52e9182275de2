namespace Server
{
	/// <summary>
	/// Where a guild board was opened from, in GuildPostsWindowOpenType's order; GBOT_END is the
	/// count.
	/// </summary>
	public enum GuildBoardOpenType
	{
		GBOT_GUILD,
		GBOT_GUILD_WAR,
		GBOT_END
	}
}
