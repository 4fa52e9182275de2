/// <summary>
/// A character's deck cost with the deck's maximum and current cost, for a character icon.
/// </summary>
public class IconCostValue
{
	public int _cost;
	public int _maxDeckCost;
	public int _currentDeckCost;

	public IconCostValue(int _c, int _max, int _current)
	{
		_cost = _c;
		_maxDeckCost = _max;
		_currentDeckCost = _current;
	}
}
