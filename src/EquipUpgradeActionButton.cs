/*
 * Shows the gold an action needs beside the player's current gold, both with thousands separators.
 * When the cost exceeds the player's gold, the cost label switches to the void gradient colors.
 */
using UnityEngine;

public class EquipUpgradeActionButton : MonoBehaviour {
	public UILabel _labelGold;
	public UILabel _labelUserGold;
	
	public Color _normalGoldTop;
	public Color _normalGoldBot;
	public Color _voidGoldTop;
	public Color _voidGoldBot;
	
	void UpdateGoldState( int _needGold )
	{
		_labelGold.text = string.Format("{0:n0}", _needGold );
		// Format index 1 places local text 222 before the gold amount.
		_labelUserGold.text = string.Format("{1} {0:n0}", UserDataManager.UserData.GetGold(), LocalTextData.GetLocalText(222) );
		
		if( _needGold > UserDataManager.UserData.GetGold()  )
		{
			_labelGold.gradientTop = _voidGoldTop;
			_labelGold.gradientBottom = _voidGoldBot;
		}
		else
		{
			_labelGold.gradientTop = _normalGoldTop;
			_labelGold.gradientBottom = _normalGoldBot;
		}
		
		gameObject.SendMessage("Sort");
	}
}
