/*
 * Builds the Devil Castle battle result breakdown. SetInfo reads clear data, total damage and turn
 * count, and HP figures from the battle managers, writes them as text into the score rows, then
 * re-sorts three of the layout groups. Opening and closing are registered with BackButtonManager,
 * and OnClose hides the tooltip.
 */
using UnityEngine;

public class DevilCastleBattleResultTooltip : MonoBehaviour {
	public GameObject _objectSortA;
	public GameObject _objectSortB;
	public GameObject _objectSortInfo;
	public GameObject _objectSortScore;
	public GameObject _objectTotalDamage;
	public GameObject _objectUsedTurns;
	public GameObject _objectAScore;
	public GameObject _objectRemainHP;
	public GameObject _objectTotalHP;
	public GameObject _objectBScore;
	public GameObject _objectSpecialTermsCount;
	public GameObject _objectCScore;
	public GameObject _objectTotalScore;

	private void OnEnable() {
		BackButtonManager.OpenWindow(gameObject);
	}
	private void OnDisable() {
		BackButtonManager.CloseWindow(gameObject);
	}
	public void OnClickClose() {
		gameObject.SetActive(false);
	}
	private void OnClose() {
		OnClickClose();
	}
	private void SetInfo() {
		DevilCastleClearData tmpData = BattlePlayManager.GetDevilCastleClearData();

		uint totalDamage = BattleSummaryManager.GetTotalDamage(BattlePlayManager.GetOwnerTeam());
		int usedTurn = BattleSummaryManager.GetTotalTurnCount();
		_objectTotalDamage.SendMessage("SetText", System.Convert.ToString(totalDamage));
		_objectUsedTurns.SendMessage("SetText", System.Convert.ToString(usedTurn));
		// The A score is damage per turn truncated to an int: 10000 damage over 3 turns gives
		// 3333.
		_objectAScore.SendMessage("SetText", System.Convert.ToString((int)((float)totalDamage / usedTurn)));

		int tmpRemainHP = (int)BattlePlayManager.GetBattleCharRemainHP();
		int tmpTotalHP = (int)BattlePlayManager.GetBattleCharTotalHP();
		float tmpTotalRemainHPRate = BattlePlayManager.GetBattleCharTotalRemainHPRate();

		_objectRemainHP.SendMessage("SetText", tmpRemainHP.ToString());
		_objectTotalHP.SendMessage("SetText", tmpTotalHP.ToString());
		// The remaining HP rate is shown as a percentage with two decimals: 0.8734 gives 87.34%.
		_objectBScore.SendMessage("SetText", string.Format("{0:F2}%",tmpTotalRemainHPRate*100));

		// The three special-term values are summed. The sum replaces '@' in the local text, and
		// the bonus rate for that count is rounded to a whole percent, so 0.15 shows as 15%.
		int tmpSpecialConditionCount = tmpData._specialTerms1 + tmpData._specialTerms2 + tmpData._specialTerms3;
		_objectSpecialTermsCount.SendMessage("SetText", LocalTextData.GetLocalText(3538).Replace("@", tmpSpecialConditionCount.ToString()));
		_objectCScore.SendMessage("SetText", string.Format("{0}%", Mathf.RoundToInt(DevilCastleData.GetBounsRate(tmpSpecialConditionCount) * 100)));

		// The total score is taken directly from the clear data, not recomputed from the rows
		// above.
		_objectTotalScore.SendMessage("SetText", tmpData._clearScore.ToString());

		_objectSortA.SendMessage("Sort");
		_objectSortB.SendMessage("Sort");
		_objectSortScore.SendMessage("Sort");
	}
}
