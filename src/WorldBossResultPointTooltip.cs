/*
 * Tooltip that shows the default and play point values with localized labels. It registers with
 * BackButtonManager while enabled.
 */
using UnityEngine;

public class WorldBossResultPointTooltip : MonoBehaviour 
{
	public GameObject _objectDefaultPoint;
	public GameObject _objectPlayPoint;

	private void OnEnable()
	{
		BackButtonManager.OpenWindow(this.gameObject);
	}

	private void OnDisable()
	{	
		BackButtonManager.CloseWindow(this.gameObject);
	}

	public void OnClickClose()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Hides the tooltip the same way as the close button.
	/// </summary>
	private void OnClose()
	{
		OnClickClose();
	}
	
	private void SetInfo()
	{
		_objectDefaultPoint.SendMessage("SetText", string.Format("{0} : {1}", LocalTextData.GetLocalText(2763), WorldBossManager.DefaultPoint));
		_objectPlayPoint.SendMessage("SetText", string.Format("{0} : {1}", LocalTextData.GetLocalText(2764), WorldBossManager.PlayPoint));
	}
}
