/*
 * Fills the battle result labels by sending "SetText" to each label object: the score, the owner
 * team's total damage, the turn count, the remaining HP rate and the summed special terms.
 * OnClickInfo shows the result tooltip and asks it to fill itself.
 */
using UnityEngine;
using System;

public class DevilCastleResultScoreIcon : MonoBehaviour {

	public GameObject _objectScore;
	public GameObject _objectTotalDamage;
	public GameObject _objectSpendedTurns;
	public GameObject _objectRemainHP;
	public GameObject _objectSpecialTerms;

	public GameObject _objectDevilCastleBattleResultTooltip;

	public void OnClickInfo()
	{
		if (_objectDevilCastleBattleResultTooltip != null) {

			_objectDevilCastleBattleResultTooltip.SetActive(true);
			_objectDevilCastleBattleResultTooltip.SendMessage("SetInfo");
		}
	}

	private void SetIcon(int _score)
	{
		_objectScore.SendMessage("SetText", _score.ToString());

		DevilCastleClearData _devilCastleClearData = BattlePlayManager.GetDevilCastleClearData ();
		uint _totalDamage = BattleSummaryManager.GetTotalDamage (BattlePlayManager.GetOwnerTeam ());
		int _spendedTurns = BattleSummaryManager.GetTotalTurnCount ();
		float _remainHP = BattlePlayManager.GetBattleCharTotalRemainHPRate ();
		// The special terms shown are the sum of the three counters on the clear data.
		int _specialTerms = _devilCastleClearData._specialTerms1 + _devilCastleClearData._specialTerms2 + _devilCastleClearData._specialTerms3;

		_objectTotalDamage.SendMessage("SetText", Convert.ToString (_totalDamage));

		_objectSpendedTurns.SendMessage("SetText", Convert.ToString(_spendedTurns));

		// The rate is shown as a percentage with two decimals. For example, 0.8523 shows as
		// "85.23%".
		_objectRemainHP.SendMessage("SetText", string.Format("{0:F2}%", (_remainHP * 100.0f)));

		_objectSpecialTerms.SendMessage("SetText", Convert.ToString(_specialTerms));
	}
}
