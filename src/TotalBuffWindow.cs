/*
 * Registers itself with BackButtonManager while enabled and relays refresh requests to its buff
 * grid. It closes itself on OnClose, which the grid sends when no buff remains.
 */
using UnityEngine;

public class TotalBuffWindow : MonoBehaviour 
{
	#region [Property]
	public GameObject										_objectBuffGrid					= null;
	#endregion

	#region [LifeCycle]
	private void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);
	}
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow(gameObject);
	}
	#endregion
	
	#region [Public Method]
	private void OnClose()
	{
		gameObject.SetActive(false);
	}
	
	//Grid refresh
	private void SetBuffWindow(BuffButtonCheckerType _type)
	{
		_objectBuffGrid.SendMessage("SetBuffGridBuffType", _type);
	}
	
	private void UpdateBuff()
	{
		_objectBuffGrid.SendMessage("UpdateBuff");
	}
	#endregion
}
