/*
 * Pop-up shown when the player advances to an upper round. Opening it registers it with
 * BackButtonManager and clears ArenaTournamentManager.IsUpperRoundAdvance, and closing it
 * unregisters it. SetTitle writes the same text to both title labels.
 */
using UnityEngine;

public class ArenaTournamentUpperRoundAdvanceWindow : MonoBehaviour
{
	public GameObject _objectTitle;
	public GameObject _objectTitleUnder;

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);

		// Cleared on open, so the flag is taken as consumed once the window shows.
		ArenaTournamentManager.IsUpperRoundAdvance = false;
	}

	private void OnDisable()
	{
		BackButtonManager.CloseWindow(gameObject);
	}

	private void OnClose()
	{
		OnClickClose();
	}

	private void SetTitle(string _title)
	{
		_objectTitle.SetActive(true);
		_objectTitle.SendMessage("SetText", _title);
		_objectTitleUnder.SetActive(true);
		_objectTitleUnder.SendMessage("SetText", _title);
	}
}
