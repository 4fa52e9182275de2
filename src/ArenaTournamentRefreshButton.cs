/*
 * Drives the match info refresh button and its shared cooldown. A click sends "RequestMatchInfo"
 * to the event trigger, sets ArenaTournamentManager.MatchInfoRefreshCoolTime from tournament data
 * and starts a countdown. While the cooldown is positive the button is disabled and shows the
 * seconds left. Enabling runs the check again, so the countdown picks up where the shared value
 * stands.
 */
using UnityEngine;
using System.Collections;

public class ArenaTournamentRefreshButton : MonoBehaviour
{
	public GameObject _objectEventTrigger;
	public GameObject _objectButtonText;

	public void OnClickMatchInfoRefresh()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("RequestMatchInfo");
			// The cooldown is kept in the manager and not on this component, so it outlives this
			// button being disabled.
			ArenaTournamentManager.MatchInfoRefreshCoolTime = ArenaTournamentData.GetArenaTournamentBasicList()._matchInfoRefreshCoolTime;
			SetCoolTime();
		}
	}

	private void OnEnable()
	{
		SetCoolTime();
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private void SetCoolTime()
	{
		StopAllCoroutines();

		if (ArenaTournamentManager.MatchInfoRefreshCoolTime > 0)
		{
			StartCoroutine("ProcessCoolTime");
		}
		else
		{
			SetEnableButton();
		}
	}

	private void SetEnableButton()
	{
		gameObject.SendMessage("SetColliderEnable", true);
		_objectButtonText.SendMessage("SetText", LocalTextData.GetLocalText(1945));
	}

	/// <summary>
	/// The loop only reads MatchInfoRefreshCoolTime and never lowers it, so the countdown ends only
	/// when that value reaches 0.
	/// </summary>
	private IEnumerator ProcessCoolTime()
	{
		gameObject.SendMessage("SetButtonEnable", false);

		while (true)
		{
			int _seconds = ArenaTournamentManager.MatchInfoRefreshCoolTime;
			
			if (_seconds <= 0)
			{
				break;
			}

			_objectButtonText.SendMessage("SetText", string.Format("{0}{1}", _seconds, LocalTextData.GetLocalText(8)));

			yield return new WaitForSeconds(1f);
		}

		SetEnableButton();
	}
}
