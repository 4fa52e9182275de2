/*
 * Shows how many buffs are active as a number on a button label, and opens the buff list window
 * when the button is clicked. UpdateBuff is private, so it runs only when something sends it by
 * name. It records the battle star result first, because the battle-result count depends on it.
 * When the count is zero it blanks the label and forwards UpdateBuff to the parent object.
 */
using UnityEngine;

public class BuffButtonChecker : MonoBehaviour {

	public UILabel					_labelBuffCount;
	public BuffButtonCheckerType	_type;
	public GameObject				_objectBuffListWindow;
	public GameObject				_objectButtonParent;

	private int _buffCount;
	private int _battleResultStar;

	private void					UpdateBuff() {
		_battleResultStar = BattlePlayManager.GetResultStar();
		_buffCount = GetBuffCount();

		if (_buffCount == 0) {
			_labelBuffCount.text = string.Empty;
			if (_objectButtonParent != null)
				_objectButtonParent.SendMessage("UpdateBuff");
		}
		else
			_labelBuffCount.text = _buffCount.ToString();
	}

	private int						GetBuffCount() {
		int							i_nCount = 0;

		// Both lobby types add up the same three sources. The battle-result type adds those three
		// sources, plus one more when the experience rate for the star result is above 1.0. Any
		// other type counts zero.
		switch(_type) {
		case BuffButtonCheckerType.BBCT_LOBBY : 
		case BuffButtonCheckerType.BBCT_CAMPAIGN_LOBBY :
			i_nCount += UseItemInvenManager.GetBuffCount(CostumePeriodicAbilityType.CPAT_MONEY_BOOST)
			+ EventDateManager.GetEventCountByEventType((int)EventCatecoryType.ECT_EXP_UP, 1)
				+ MissionData.GetWeekMissionToDayCount();
			break;
		case BuffButtonCheckerType.BBCT_CAMPAIGN_BATTLE_RESULT :
			if(CharBalanceData.GetBalanceBasicList().GetResultExpRate(_battleResultStar) > 1.0d)
				i_nCount += 1;

			i_nCount += UseItemInvenManager.GetBuffCount(CostumePeriodicAbilityType.CPAT_MONEY_BOOST)
				+ EventDateManager.GetEventCountByEventType((int)EventCatecoryType.ECT_EXP_UP, 1)
				+ MissionData.GetWeekMissionToDayCount();
			break;
		}

		return i_nCount;
	}

	public void OnClickBuffButton()
	{		
		if (_objectBuffListWindow) {
			_objectBuffListWindow.SetActive(true);
			_objectBuffListWindow.SendMessage("SetBuffWindow", _type);
		}
	}
}
