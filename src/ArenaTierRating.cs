/*
 * Fills an arena result panel each time it is enabled in an arena battle: the current rating and
 * the rating change, colored by whether the owner's team won. If no tier data matches, it logs the
 * rating and rank and hides itself. Only after the values are shown does it call
 * ArenaManager.CommitTierIndex. Outside arena mode nothing changes.
 */
using UnityEngine;

public class ArenaTierRating : MonoBehaviour {
	public GameObject _objectIcon;
	public UILabel _labelRating;
	public UILabel _labelIncreaseRate;
	public GameObject _objectTierUp;

	public Color _downRateColorTop;
	public Color _downRateColorBot;
	public Color _upRateColorTop;
	public Color _upRateColorBot;
	
	void OnEnable ()
	{
		if (BattlePlayManager.IsArenaBattleMode ()) {
			ArenaBattleTierBasic _tierBasic = ArenaManager.GetCurrentArenaTierBasic();
			if (_tierBasic == null) {
				GameUtil.Log("ArenaTierRating.cs Not Find TierBasic Raring : " +ArenaManager.GetArenaRating()+ " TodayRank : " +ArenaManager.GetArenaRank() );
				
				gameObject.SetActive (false);
				
				return;
			}
			
			_objectIcon.SetActive (true);

			_labelRating.text = ArenaManager.GetArenaRating().ToString();

			if ((TeamType)BattlePlayManager.GetWinTeam () == BattlePlayManager.GetOwnerTeam ()) {
				_labelIncreaseRate.gradientTop = _upRateColorTop;
				_labelIncreaseRate.gradientBottom = _upRateColorBot;
				_labelIncreaseRate.text = string.Format ("(+{0})", ArenaManager.GetIncreaseRating());
			} else {
				_labelIncreaseRate.gradientTop = _downRateColorTop;
				_labelIncreaseRate.gradientBottom = _downRateColorBot;
				// A loss adds no sign of its own, so the value prints as returned; a value of -12
				// reads (-12).
				_labelIncreaseRate.text = string.Format ("({0})", ArenaManager.GetIncreaseRating());
			}
			
			ArenaManager.CommitTierIndex();
		}
	}
}
