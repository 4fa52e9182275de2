/*
 * Help popup for arena character registration: its text comes from arena battle data at Awake, and
 * it registers with BackButtonManager while enabled.
 */
using UnityEngine;

public class ArenaUsableCharTooltip : MonoBehaviour
{
	public GameObject _objectHelpText;

	private void Awake()
	{
		this._objectHelpText.SendMessage("SetText", ArenaBattleInfoData.Info._toolTipText);
	}

	private void OnEnable()
	{
		BackButtonManager.OpenWindow(base.gameObject);
	}

	private void OnDisable()
	{
		BackButtonManager.CloseWindow(base.gameObject);
	}

	public void OnClickClose()
	{
		base.gameObject.SetActive(false);
	}

	private void OnClose()
	{
		this.OnClickClose();
	}
}
