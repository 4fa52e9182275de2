/*
 * Keeps the friendly-matching button disabled, with a seconds countdown, while
 * ArenaManager.FriendlyMatchingCoolTime is positive, and enables it once the value is zero or
 * less. SetCoolTime runs on enable and when the match list sends it after starting a match; clicks
 * are forwarded to the event trigger.
 */
using UnityEngine;
using System.Collections;

public class ArenaFriendlyMatchingButton : MonoBehaviour
{
	public GameObject _objectEventTrigger	= null;
	public GameObject _objectButtonText		= null;

	public void OnClickFriendlyMatching()
	{
		_objectEventTrigger.SendMessage("OnClickFriendlyMatchListWindow");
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
		// Stops any running countdown first, so repeated SetCoolTime calls never leave two loops
		// writing the label.
		StopAllCoroutines();
		if ( ArenaManager.FriendlyMatchingCoolTime > 0 )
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
		_objectButtonText.SendMessage("SetText", LocalTextData.GetLocalText(1860));
		gameObject.SendMessage("SetButtonEnable", true);
	}

	private IEnumerator ProcessCoolTime()
	{
		gameObject.SendMessage("SetButtonEnable", false);
		while (true)
		{ 
			// The loop only reads the shared value once a second and never lowers it, so the label
			// follows whatever value ArenaManager holds.
			int _seconds = ArenaManager.FriendlyMatchingCoolTime;
			if ( _seconds <= 0 )
			{
				break;
			}
			_objectButtonText.SendMessage("SetText", string.Format("{0}{1}", _seconds, LocalTextData.GetLocalText(8)));

			yield return new WaitForSeconds(1f);
		}

		SetEnableButton();
	}


}
