using System.Collections.Generic;

/// <summary>
/// What the character scout effect shows: the goods got and the animation clip to play.
/// </summary>
public class DefaultCharScoutEffectData
{
	public List<RandomGoodsBasic> _goodsList;
	public string _animClipName;

	public DefaultCharScoutEffectData(List<RandomGoodsBasic> _list, string _clipName)
	{
		_goodsList = _list;
		_animClipName = _clipName;
	}

	public DefaultCharScoutEffectData(RandomGoodsBasic _goods, string _clipName)
		: this(new List<RandomGoodsBasic> { _goods }, _clipName)
	{
	}
}
