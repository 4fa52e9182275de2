/// <summary>
/// One reward slot of the time retention roulette (_index from 1).
/// </summary>
public class TimeRetentionRewardBasic
{
	public int _index;
	public int _type;
	public int _code;
	public int _count;
	public string _iconPath;
}
