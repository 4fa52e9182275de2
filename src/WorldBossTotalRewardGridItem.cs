/*
 * Renders one row of the total-reward grid, which WorldBossTotalRewardList drives by sending
 * SetData with a grade and SetFocus. SetData shows the score for that grade and the three reward
 * counts, and SetFocus toggles the highlight and text colour.
 */
using UnityEngine;

public class WorldBossTotalRewardGridItem : MonoBehaviour {

	public GameObject _objectTotalScore;
	public GameObject[] _objectRewardCountArray;
	public GameObject _objectMyGradeFocus;

	public Color _enableTextColor = Color.white;
	public Color _disableTextColor = Color.black;

	private void SetData(int _grade) {
		
		WorldBossRewardBasicList data = WorldBossData.GetWorldBossRewardBasicList();
		if(data == null) {
			return;
		}

		// Shows grade × gradeConst, but 1 when that product is 0, so grade 0 shows 1 and grade 3
		// with a const of 500 shows 1500.
		int score = _grade * data._gradeConst != 0 ?
				_grade * data._gradeConst : 1;

		_objectTotalScore.SendMessage("SetText", score.ToString());
		// Each count is the truncated grade × const plus the basic value, e.g. grade 3, const 40,
		// basic 100 gives 220, shown with group separators by "n0".
		int reward1 = (int)((float)_grade * data._pointRewardConst1) + data._pointRewardBasic1;
		int reward2 = (int)((float)_grade * data._pointRewardConst2) + data._pointRewardBasic2;
		int reward3 = (int)((float)_grade * data._pointRewardConst3) + data._pointRewardBasic3;
		
		_objectRewardCountArray[0].SendMessage("SetText", reward1.ToString("n0"));
		_objectRewardCountArray[1].SendMessage("SetText", reward2.ToString("n0"));
		_objectRewardCountArray[2].SendMessage("SetText", reward3.ToString("n0"));
	}

	private void SetFocus(bool _isFocus) {

		_objectMyGradeFocus.SetActive(_isFocus);
		
		// Unfocused rows use the disable colour for score and counts alike.
		_objectTotalScore.SendMessage("SetTextColor", (!_isFocus? _disableTextColor : _enableTextColor));

		for(int i = 0, count = _objectRewardCountArray.Length; i < count; i++) {
			_objectRewardCountArray[i].SendMessage("SetTextColor", (!_isFocus? _disableTextColor : _enableTextColor));
		}
	}
}
