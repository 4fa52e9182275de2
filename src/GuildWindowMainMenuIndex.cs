/// <summary>
/// GWMMI_SYSTEM_GUILD_BUTTON is 0 and the members count up from it.
/// </summary>
public enum GuildWindowMainMenuIndex
{
	GWMMI_SYSTEM_GUILD_BUTTON,
	GWMMI_FIND_BUTTON,
	GWMMI_INVITATION_BUTTON
}
