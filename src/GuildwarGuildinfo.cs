/// <summary>
/// One side of a finished guild war: the guild and the points it kept out of the mode's maximum.
/// </summary>
public class GuildwarGuildinfo
{
	public uint _guildIndex;
	public string _guildName;
	public int _guildMark;
	public int _guildLevel;
	public int _remainPoint;
	public int _totalPoint;

	public GuildwarGuildinfo(uint _guildIndex, string _guildName, int _guildMark, int _guildLevel, int _remainPoint, int _totalPoint)
	{
		this._guildIndex = _guildIndex;
		this._guildName = _guildName;
		this._guildMark = _guildMark;
		this._guildLevel = _guildLevel;
		this._remainPoint = _remainPoint;
		this._totalPoint = _totalPoint;
	}
}
