/*
 * Colors a cost number by whether adding that cost to the current total would go over the maximum.
 */
using UnityEngine;

public class CharDisplayCostValue
{
    public int _cost;
    public int _maxCost;
    public int _currentCost;

    public CharDisplayCostValue( int _c, int _mc, int _cc )
    {
        _cost = _c;
        _maxCost = _mc;
        _currentCost = _cc;
    }
}

public class CharDisplayCost : MonoBehaviour
{
	public UILabel _labelNumber;
	public Color _colorNormalTop;
	public Color _colorNormalBottom;
	public Color _colorNormalEffect;
	public Color _colorLimitedTop;
	public Color _colorLimitedBottom;
	public Color _colorLimitedEffect;
	
	//------------------------------------------------------------
	int _cost;

	void SetCost( CharDisplayCostValue _costValue )
	{
		_cost = _costValue._cost;
		_labelNumber.text = _cost.ToString();
		// A current total of 40 plus a cost of 15, against a maximum of 50, gives 55 > 50 and the
		// limited colors; a sum equal to the maximum keeps the normal colors.
		if ( _costValue._currentCost + _costValue._cost > _costValue._maxCost )
		{
			_labelNumber.gradientTop = _colorLimitedTop;
			_labelNumber.gradientBottom = _colorLimitedBottom;
			_labelNumber.effectColor = _colorLimitedEffect;
		}
		else
		{
			_labelNumber.gradientTop = _colorNormalTop;
			_labelNumber.gradientBottom = _colorNormalBottom;
			_labelNumber.effectColor = _colorNormalEffect;
		}
	}
}
