/*
 * Fills the three labels of a repeat-purchase bonus row from a RepeatBonusInfo passed in by
 * message.
 */
using UnityEngine;

public struct RepeatBonusInfo
{
	public int									_currentCount;
	public int									_requireCount;
	public int									_bonusCount;

	public RepeatBonusInfo(int				_current,
						   int				_require,
						   int				_bonus)
	{
		_currentCount							= _current;
		_requireCount							= _require;
		_bonusCount								= _bonus;
	}
}

public class RepeatBonusItem : MonoBehaviour {
	public GameObject			_objectBuyCount						= null;
	public GameObject			_objectRequireBuyCount				= null;
	public GameObject			_objectBonusCount					= null;

	public string				_currentBBCode						= null;
	public string				_requireBBCode						= null;

	private void SetData(RepeatBonusInfo _info)
	{
		// With current 3 and required 10 the text is currentBBCode, 3, [-], requireBBCode, /10,
		// [-], so each number gets its own colour code and [-] closes it.
		string _s								= string.Format("{0}{1}[-]{2}/{3}[-]", new object[]{_currentBBCode, _info._currentCount, _requireBBCode, _info._requireCount});
		_objectBuyCount.SendMessage("SetText", _s);
		// The @ placeholder in local text 2516 is replaced by the required count.
		_objectRequireBuyCount.SendMessage("SetText", LocalTextData.GetLocalText(2516).Replace("@", _info._requireCount.ToString()));
		_objectBonusCount.SendMessage("SetText", string.Format("+{0}", _info._bonusCount.ToString()));
	}
}
