/*
 * Score badge that shows a score label and a row of clear-point markers. The score label is hidden
 * on each enable until SetScore shows it again. Clicks are forwarded to the event trigger object
 * only while that object is active in the hierarchy.
 */
using UnityEngine;

public class DevilCastleScoreIcon : MonoBehaviour {
	
	public GameObject _objectScore;
	
	public GameObject[] _objectClearPoints;

	public BoxCollider _boxCollider;

	private GameObject _objectEventTrigger;

	private void OnEnable()
	{
		_objectScore.SetActive (false);
	}

	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	private void SetIcon(int _rewardCount)
	{
		if (_objectClearPoints == null) {
			return;
		}

		for (int i = 0; i < _objectClearPoints.Length; i++) {
			// Marker i is shown when the count is greater than i. For example, a count of 2 shows
			// markers 0 and 1.
			_objectClearPoints[i].SetActive (_rewardCount > i);
		}
	}

	private void SetScore(int _score)
	{
		_objectScore.SetActive (true);
		_objectScore.SendMessage ("SetText", string.Format("{0}{1}", _score, LocalTextData.GetLocalText(173)));
	}

	private void SetColliderEnable(bool _isEnable)
	{
		_boxCollider.enabled = _isEnable;
	}

	public void OnClickEvent()
	{
		// Nothing happens when no trigger object was set or it is inactive.
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			_objectEventTrigger.SendMessage("OnClickScoreIcon");
		}
	}
}
