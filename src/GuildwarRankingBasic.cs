/// <summary>
/// One guild's guild war ranking entry.
/// </summary>
public class GuildwarRankingBasic
{
	public uint _guildIndex;
	public int _guildRank;
	public string _guildName;
	public int _guildLevel;
	public int _guildMark;
	public int _guildPoint;

	/// <summary>
	/// Each argument is stored unchanged in the field of the same name. The ranking request passes
	/// index, rank, name, level, mark, point in that order, with a short level widened to int.
	/// </summary>
	public GuildwarRankingBasic(uint _guildIndex, int _guildRank, string _guildName, int _guildLevel, int _guildMark, int _guildPoint)
	{
		this._guildIndex = _guildIndex;
		this._guildRank = _guildRank;
		this._guildName = _guildName;
		this._guildLevel = _guildLevel;
		this._guildMark = _guildMark;
		this._guildPoint = _guildPoint;
	}
}
