/*
 * Resets the cost label to "0" every time the object is enabled.
 */
using UnityEngine;

public class BattleReadyExtendPrevModeDeckButton : MonoBehaviour {
	
	public UILabel _labelCost;
	
	void OnEnable() {
		_labelCost.text = "0";
	}
}
