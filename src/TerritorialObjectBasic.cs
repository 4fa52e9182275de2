/// <summary>
/// One territory object (area) of the territorial map. _lootingRate holds the share a looter
/// takes for 1, 2 and 3 win stars, '*'-separated, for example "0.1*0.2*0.3".
/// </summary>
public class TerritorialObjectBasic
{
	public int _index;
	public string _name;
	public string _objectPrefab;
	public string _objectIconImagePath;
	public string _position;
	public int _battleMapIndex;
	public int _successSeconds;
	public int _successRandomBoxIndex;
	public int _attackCharSelectLimit;
	public int _defenceCharLimit;

	/// <summary>
	/// A win earns a star for losing at most this many characters, and one for ending within this
	/// many turns.
	/// </summary>
	public int _territorialStarKOLimit;
	public int _territorialStarTurnLimit;

	/// <summary>
	/// Percent of the tier's basic reward that a full occupation of this object gives.
	/// </summary>
	public int _rewardRate = 100;

	/// <summary>
	/// Experience of a full occupation.
	/// </summary>
	public int _rewardExp;
	public string _lootingRate = string.Empty;

	/// <summary>
	/// 0 for a star count the table doesn't list.
	/// </summary>
	public float GetLootingRateByWinStar(int _winStar)
	{
		string[] _rates = _lootingRate.Split('*');
		float _rate = 0f;
		if (_winStar < 1 || _winStar > _rates.Length || float.TryParse(_rates[_winStar - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _rate) == false)
			return 0f;

		return _rate;
	}
}
