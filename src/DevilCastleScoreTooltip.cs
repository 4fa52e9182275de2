/*
 * Score tooltip window, registered with BackButtonManager while it is enabled. SetInfo sends
 * "Sort" to its three child objects on the first call only, guarded by _isSort.
 */
using UnityEngine;

public class DevilCastleScoreTooltip : MonoBehaviour {

	public GameObject _objectSortA;
	public GameObject _objectSortB;
	public GameObject _objectSortInfo;

	private bool _isSort = false;

	private void OnEnable()
	{
		BackButtonManager.OpenWindow (gameObject);
	}
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow (gameObject);
	}
	
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
	
	private void OnClose()
	{
		OnClickClose();
	}

	private void SetInfo()
	{
		if (!_isSort) {
			_isSort = true;

			_objectSortA.SendMessage("Sort");
			_objectSortB.SendMessage("Sort");
			_objectSortInfo.SendMessage("Sort");
		}
	}
}
