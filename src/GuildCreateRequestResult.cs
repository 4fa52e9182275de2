/// <summary>
/// Codes 1 to 4 in declaration order; zero matches no member.
/// </summary>
internal enum GuildCreateRequestResult
{
    ALREADY_GUILD_NAME = 1,
    ALREADY_GUILD_MEMBER,
    CREATE_GOLD_FAILED,
    CREATE_LIMITSTAGE_FAILED
}
