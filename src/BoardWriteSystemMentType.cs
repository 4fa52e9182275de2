/// <summary>
/// TYPE_SYSTEM_MENT_CODE is 0 and the members count up from it.
/// </summary>
public enum BoardWriteSystemMentType
{
	TYPE_SYSTEM_MENT_CODE,
	EXPELLED,
	GUILD_LEAVE,
	LEVELUP,
	CHANGE_GUILD_INTRODUCT,
	CHANGE_GUILD_NOTICE,
	CHANGE_MASTER_TO_MEMBER,
	CHANGE_MASTER
}
