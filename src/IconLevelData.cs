/// <summary>
/// The level shown on a character icon, sent with SetLevelByData.
/// </summary>
public class IconLevelData
{
	public int _level;
	public int _maxLevel;

	public IconLevelData(int _level, int _maxLevel)
	{
		this._level = _level;
		this._maxLevel = _maxLevel;
	}
}
